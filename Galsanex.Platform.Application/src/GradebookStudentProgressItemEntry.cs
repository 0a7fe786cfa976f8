/*
 * Defines the business object for one gradebook student progress item entry, backed by the data
 * row type tw_GradebookStudentProgressItemEntry, with attributes on most properties describing
 * keys, foreign keys, pick lists, display names and defaults. The nested App class adds a lookup
 * and a constructor for each of three foreign keys. Each one builds a QueryModifier filter or a
 * parameter dictionary and hands it to the inherited Search or New. Full adds title columns for
 * the related records and is the row type that those searches and the pick list get back.
 * CascadingDelete runs before a delete inside a read-committed transaction scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The class marks itself with its own nested CascadingDelete type, so deletes of this entity
    /// pass through that type's OnBeforeDelete.
    /// </summary>
    [GradebookStudentProgressItemEntry.CascadingDelete]
    public class GradebookStudentProgressItemEntry
        : GalsanexPlatformObject<GradebookStudentProgressItemEntry, Data.tw_GradebookStudentProgressItemEntry>
    {
        /// <summary>
        /// Supplies the entity, data row, Full view, Guid key and App itself as generic arguments,
        /// so the inherited Search returns pages of Full and New returns this entity.
        /// </summary>
        public class App
            : GalsanexCrudApplicationLogic<GradebookStudentProgressItemEntry, Data.tw_GradebookStudentProgressItemEntry, GradebookStudentProgressItemEntry.Full, Guid, GradebookStudentProgressItemEntry.App>
        {
            
            /// <summary>
            /// Returns a page of Full rows whose GradebookStudentProgressCategoryID equals the
            /// given Guid, together with any sorting, paging or extra filters already in the
            /// modifier.
            /// </summary>
            public static PagedResult<GradebookStudentProgressItemEntry.Full> GetByGradebookStudentProgressCategoryID(Guid GradebookStudentProgressCategoryID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with an empty one. A caller's modifier is changed in
                // place, so reusing it across calls piles up one more column filter each time.
                modifier = modifier ?? new QueryModifier();
                // The Guid travels as its string form, tagged "System.Guid" so the filter knows
                // how to read it back, for example "3f2c…-…" for a category key.
                modifier.AddColumnFilter(new ColumnFilter("GradebookStudentProgressCategoryID", "System.Guid", GradebookStudentProgressCategoryID.ToString()));
                
                return GradebookStudentProgressItemEntry.App.Search(modifier);
            }
            /// <summary>
            /// Hands App.New a one-entry parameter dictionary keyed by the column name, so the new
            /// entry is tied to the given category.
            /// </summary>
            public static GradebookStudentProgressItemEntry NewWithGradebookStudentProgressCategoryID(Guid GradebookStudentProgressCategoryID)
            {
                GradebookStudentProgressItemEntry ret = GradebookStudentProgressItemEntry.App.New(new ParameterDictionary().AddTo("GradebookStudentProgressCategoryID", GradebookStudentProgressCategoryID));

                return ret;
            }
            /// <summary>
            /// Works the same way as the category lookup, filtering on the required
            /// GradebookStudentProgressItemID column instead.
            /// </summary>
            public static PagedResult<GradebookStudentProgressItemEntry.Full> GetByGradebookStudentProgressItemID(Guid GradebookStudentProgressItemID, QueryModifier modifier = null)
            {
                // The same in-place change to a caller's modifier applies here.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("GradebookStudentProgressItemID", "System.Guid", GradebookStudentProgressItemID.ToString()));
                
                return GradebookStudentProgressItemEntry.App.Search(modifier);
            }
            /// <summary>
            /// Builds a new entry tied to the given progress item through a one-entry parameter
            /// dictionary passed to App.New.
            /// </summary>
            public static GradebookStudentProgressItemEntry NewWithGradebookStudentProgressItemID(Guid GradebookStudentProgressItemID)
            {
                GradebookStudentProgressItemEntry ret = GradebookStudentProgressItemEntry.App.New(new ParameterDictionary().AddTo("GradebookStudentProgressItemID", GradebookStudentProgressItemID));

                return ret;
            }
            /// <summary>
            /// Filters on GradebookEntryID, the third foreign key, and otherwise matches the two
            /// lookups above.
            /// </summary>
            public static PagedResult<GradebookStudentProgressItemEntry.Full> GetByGradebookEntryID(Guid GradebookEntryID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("GradebookEntryID", "System.Guid", GradebookEntryID.ToString()));
                
                return GradebookStudentProgressItemEntry.App.Search(modifier);
            }
            /// <summary>
            /// Hands App.New the GradebookEntryID as a one-entry parameter dictionary, which ties
            /// the new entry to that gradebook entry.
            /// </summary>
            public static GradebookStudentProgressItemEntry NewWithGradebookEntryID(Guid GradebookEntryID)
            {
                GradebookStudentProgressItemEntry ret = GradebookStudentProgressItemEntry.App.New(new ParameterDictionary().AddTo("GradebookEntryID", GradebookEntryID));

                return ret;
            }
        }
        public class SystemFilters
        {
        }
        /// <summary>
        /// Each call opens a new PlatformDataContext on the inherited connection string. The caller
        /// owns it and must dispose of it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            var ret = new PlatformDataContext(GetConnectionString());
            // LINQ to SQL measures CommandTimeout in seconds, so a query through this context may
            // run for 36000 seconds, which is ten hours, before it times out.
            ret.CommandTimeout = 36000;
            return ret;
        }
        /// <summary>
        /// Builds a throwaway instance only to reach the instance method GetDataContext. Each read
        /// of this property yields a new context.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new GradebookStudentProgressItemEntry().GetDataContext() as PlatformDataContext; } }
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns the validation results that decide whether the delete goes ahead. Any object
            /// that is not this entity passes straight through as a success.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
        
                var obj = to_delete as GradebookStudentProgressItemEntry;
                if (obj == null)
                    return ret;
                
                // The read-committed scope wraps the pre-delete checks. It is completed only when
                // the result is still successful, so a failed result lets the scope roll back on
                // dispose.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string warnings = "";
                    // A warning becomes a confirmation dialog only when the text is non-empty and
                    // no earlier result failed. The text is inserted as HTML after a line break
                    // pair.
                    if (!String.IsNullOrEmpty(warnings) && ret.WasSuccessful) ret.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.DialogError, Message = "Are you sure you want to delete this record?<br/><br/>" + warnings });
                    if (ret.WasSuccessful)
                        scope.Complete();
                    
                    return ret;
                }
            }
        }
        /// <summary>
        /// The XmlType attribute gives Full its own element name and namespace in XML output, kept
        /// apart from the base entity.
        /// </summary>
        [XmlType("GradebookStudentProgressItemEntryFull", Namespace="https://www.jalmevo.com/schemas/GradebookStudentProgressItemEntryFull")]
        public class Full
            : GradebookStudentProgressItemEntry, IExtend<GradebookStudentProgressItemEntry, GradebookStudentProgressItemEntry.Full>
        {
            public Full() {}
            /// <summary>
            /// Passes the single object on as a one-element array, so both argument constructors go
            /// through the same ApplicationCommon.Apply path.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }
            
            /// <summary>
            /// This title and the three that follow match, by name, the third argument of the
            /// ForeignKey attributes on the base properties. Those attributes pair each ID with the
            /// display column of the record it points to.
            /// </summary>
            [DataField]
            [NiceName("Gradebook Student Progress Category")]
            public string GradebookStudentProgressCategoryTitle { get; set; }
            [DataField]
            [NiceName("Gradebook Student Progress Item")]
            public string GradebookStudentProgressItemTitle { get; set; }
            [DataField]
            [NiceName("Gradebook Entry")]
            public string GradebookEntryTitle { get; set; }
            [DataField]
            [NiceName("Gradebook Scale Item")]
            public string GradebookScaleItemTitle { get; set; }

            /// <summary>
            /// Unlike the four titles above, these four properties carry no DataField attribute.
            /// </summary>
            public string GradebookCategoryTitle { get; set; }
            public string Title { get; set; }
            public int? CategoryWeight { get; set; }
            public Guid? GradebookCategoryID { get; set; }
        }

        /// <summary>
        /// Lists entries for selection, with each entry's ID as both its label and its value.
        /// </summary>
        public class GradebookStudentProgressItemEntryPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();
                
                //
                // By default, we'll sort this list by the ID of the selected item.
                //
                // If you wish to sort the list another way, edit the following block of code
                //
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "GradebookStudentProgressItemEntryID");
                PagedResult<GradebookStudentProgressItemEntry.Full> objects = null;
                bool fetch = true;
                // A key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so the search below then runs unfiltered.
                ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
                if (parms != null)
                {
                }
                // An ID in the parameters narrows the search to that one entry, which lets a pick
                // list display just the value already selected. A null value adds no search.
                if (parms != null && parms.ContainsKey("GradebookStudentProgressItemEntryID"))
                {
                    var option = parms["GradebookStudentProgressItemEntryID"];
                    if (option != null)
                        modifier.AddSearch("GradebookStudentProgressItemEntryID", option.ToString());
                }
                //
                // End of block you can safely edit
                //
                

                // if it has never been queried nor was ever selected
                if (fetch)
                    objects = GradebookStudentProgressItemEntry.App.Search(modifier);

                // if it was never queried and there is no selected item
                if (objects == null || objects.TotalRecords == 0)
                    return new List<PickListItem> { new PickListItem("None to display", null) };

                // if we have a list of things to look at.
                foreach (GradebookStudentProgressItemEntry.Full item in objects)
                    ret.Add(new PickListItem(Convert.ToString(item.GradebookStudentProgressItemEntryID), Convert.ToString(item.GradebookStudentProgressItemEntryID)));

                return ret;
            }
            
            /// <summary>
            /// Reports the base entity type, not Full, as the type this pick list works on.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(GradebookStudentProgressItemEntry); }
                set { }
            }
            /// <summary>
            /// To simplify automatic view generation, the @FinderType property should identify the
            /// "default" view for this object when it appears as an entry
            /// in a web service call.  
            /// (There is no actual requirement that the specified object actually
            /// be used as a picklist's finder view, although that is probably the normal 
            /// use case for this property.  
            /// 
            /// Specifically, this property is used whenever the PickList needs to know
            /// a "system-approved" or "expected" view for this object; this is expected to 
            /// be most needed during the inner details of auto-generating a PickList for a
            /// web service call.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(GradebookStudentProgressItemEntryView);
                }
            }
        }

        /// <summary>
        /// The primary key is filled with a new Guid on creation. It is also hidden and disabled,
        /// so forms never show it for editing.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Gradebook Student Progress Item Entry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid GradebookStudentProgressItemEntryID { get; set; }

        /// <summary>
        /// Required link to the progress item. Its pick list runs in LimitItems mode, and
        /// CalculatedGrade supplies the title that Full shows as GradebookStudentProgressItemTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookStudentProgressItem.GradebookStudentProgressItemPickList), Mode = PicklistMode.LimitItems)]
        [ForeignKey(typeof(GradebookStudentProgressItem), "CalculatedGrade", "GradebookStudentProgressItemTitle", "Gradebook Student Progress Item")]
        [IsRequired]
        [NiceName("Gradebook Student Progress Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid GradebookStudentProgressItemID { get; set; }

        /// <summary>
        /// Optional, as a nullable Guid without IsRequired. An entry can exist without a category,
        /// and then the category lookup in App cannot find it.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookStudentProgressCategory.GradebookStudentProgressCategoryPickList), Mode = PicklistMode.LimitItems)]
        [ForeignKey(typeof(GradebookStudentProgressCategory), "Title", "GradebookStudentProgressCategoryTitle", "Gradebook Student Progress Category")]
        [NiceName("Gradebook Student Progress Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? GradebookStudentProgressCategoryID { get; set; }

        /// <summary>
        /// Required link to the gradebook entry, whose Title fills GradebookEntryTitle in Full.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookEntry.GradebookEntryPickList), Mode = PicklistMode.LimitItems)]
        [ForeignKey(typeof(GradebookEntry), "Title", "GradebookEntryTitle", "Gradebook Entry")]
        [IsRequired]
        [NiceName("Gradebook Entry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid GradebookEntryID { get; set; }

        /// <summary>
        /// The help text sets out how the points weight compares across assignments. In its
        /// example, 100 points against 50 within one category gives the first assignment twice the
        /// weight of the second.
        /// </summary>
        [NiceName("Weight (in points)", "Enter the weight (in points) that you want the assignment to contribute to the category or final grade. If an assignment is within a category, then the points you enter here will be compared to the points of all other assignments in the same category. E.g., if a category has two assignments and you enter 100 points as the weight of assignment #1 and 50 points as the weight of assignment #2, then assignment #1 will be worth twice as much as assignment #2. If you do not use categories, then an assignment's weight will be compared to all other assignments.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? TotalPoints { get; set; }

        /// <summary>
        /// Stored as a decimal beside the integer TotalPoints. Nothing in this class computes it.
        /// </summary>
        [NiceName("Points (from weight)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? Points { get; set; }

        /// <summary>
        /// Optional scale item. Its Abbreviation, not a Title, fills GradebookScaleItemTitle in
        /// Full.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookScaleItem.GradebookScaleItemPickList), Mode = PicklistMode.LimitItems)]
        [ForeignKey(typeof(GradebookScaleItem), "Abbreviation", "GradebookScaleItemTitle", "Gradebook Scale Item")]
        [NiceName("Gradebook Scale Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? GradebookScaleItemID { get; set; }

        /// <summary>
        /// New records start with IsExtraCredit set to false.
        /// </summary>
        [IsRequired]
        [NewValue(false)]
        [NiceName("Is Extra Credit")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool IsExtraCredit { get; set; }

        /// <summary>
        /// Shown with both date and time.
        /// </summary>
        [ManagedDate]
        [NiceName("Due Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeFull)]
        public DateTime? DueDate { get; set; }


        /// <summary>
        /// A decimal counterpart to the integer OutOfTotalPoints below. Nothing in this class
        /// derives one from the other.
        /// </summary>
        [NiceName("Out Of Points")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? OutOfPoints { get; set; }

        /// <summary>
        /// The help text's example gives 5 + 5 + 10 = 20 maximum points for a three-question
        /// writing assignment.
        /// </summary>
        [NiceName("Out Of (Maximum Points)", "Enter the maximum number of points a student can earn on an assignment. E.g., A student can earn x 'out of' a max of 10 points. A quiz with 10 questions might have a maximum point value of 10 points if each question is worth a single point; a writing assignment with 3 questions might have a maximum point value of 20 points if two of the questions are worth 5 points each and the last question is worth 10 points.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? OutOfTotalPoints { get; set; }


        /// <summary>
        /// A nullable decimal. Nothing in this class sets or checks its range.
        /// </summary>
        [NiceName("Percentage (of weight)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public decimal? Percentage { get; set; }

        /// <summary>
        /// Set to the current time when created, and disabled so that forms do not change it.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Created { get; set; }
        
        /// <summary>
        /// Nullable, so records can exist with no creating user recorded.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }
        
        /// <summary>
        /// Starts at the current time on creation, like Created. It is disabled so that forms do
        /// not set it directly.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// The parameterless constructor is what NewDataContext relies on to reach GetDataContext.
        /// </summary>
        public GradebookStudentProgressItemEntry()
        {
        }
        /// <summary>
        /// Builds the entity from a data row by passing it to the base constructor.
        /// </summary>
        public GradebookStudentProgressItemEntry(Data.tw_GradebookStudentProgressItemEntry obj) : base(obj) { }
        public override int GetSystemClassId()
        {
            throw new Exception("The type GradebookStudentProgressItemEntry does not have its SystemClassId set!");
        }
        /// <summary>
        /// Gets the securable name.
        /// </summary>
        /// <value>
        /// The securable name.
        /// </value>
        public override string SecurableName
        {
            get
            {
                // The name is a fixed literal, so renaming the class leaves the securable name
                // unchanged.
                return "GradebookStudentProgressItemEntry";
            }
        }
    }
}
