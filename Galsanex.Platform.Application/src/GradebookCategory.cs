/*
 * Represents one gradebook category row, with a title, an optional weight percentage and audit
 * fields, mapped onto the tw_GradebookCategory entity. Attributes on each property drive display
 * names, sorting, required checks and the values new records start with. The nested App class
 * holds the operations: it finds categories by gradebook, copies them between gradebooks, and
 * reconciles a submitted list against the stored rows. Each write operation runs in a
 * read-committed transaction that commits only when every accumulated validation result succeeded.
 * CascadingDelete refuses deletion while gradebook entries still use the category, Full adds the
 * joined gradebook title, and the picklist turns a title-sorted search into selectable items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Defines the GradebookCategory Class which inherits from GalsanexPlatformObject of GradebookCategory and tw_GradebookCategory.
    /// This class should house all UI related operations for the object as well as all interface defintions specific to it.
    /// This class should NOT, as a matter of practice, contain business logic or data related functions for the object.
    /// </summary>
    [GradebookCategory.CascadingDelete]
    public class GradebookCategory : GalsanexPlatformObject<GradebookCategory, tw_GradebookCategory>
    {

        #region Properties

        /// <summary>
        /// The NewValue attribute gives new records their key through the framework's GUID special
        /// value. The field is marked hidden and disabled, so the key is shown to users only as
        /// read-only data.
        /// </summary>
        [PrimaryKey()]
        [NewValue((NewValue.SpecialValue)TransientRecordManager.GUID_CONSTANT)]
        [IsRequired]
        [NiceName("Gradebook Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid GradebookCategoryID { get; set; }

        /// <summary>
        /// Links to Gradebook by its Title, exposed under the name GradebookTitle, which the Full
        /// subclass declares as a data field. The picklist is used in read mode.
        /// </summary>
        [PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.Read)]
        [ForeignKey(typeof(Gradebook), "Title", "GradebookTitle", "Gradebook")]
        [NiceName("Gradebook")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Nullable<System.Guid> GradebookID { get; set; }

        /// <summary>
        /// Required and limited to 100 characters. New records start with an empty string rather
        /// than null.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public System.String Title { get; set; }

        /// <summary>
        /// Nullable. ReconcileCategories stores null here when weighting is off, and when weighting
        /// is on it requires every value to be above zero with a total of exactly 100.
        /// </summary>
        [NiceName("Weight Percentage")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Nullable<System.Int32> WeightPercentage { get; set; }

        /// <summary>
        /// Both Created and Modified are filled for new records from the framework's date special
        /// value.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)TransientRecordManager.DATE_CONSTANT)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Nullable<System.Guid> CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)TransientRecordManager.DATE_CONSTANT)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Nullable<System.Guid> ModifiedBy { get; set; }

        #endregion

        /// <summary>
        /// Defines a new instance of the domain object
        /// </summary>
        public GradebookCategory() { }

        /// <summary>
        /// Defines an instance of the domain object that is the child of the corresponding Database Entity Object
        /// </summary>
        /// <param name="obj">Accepts an instance of the Database Entity object</param>
        public GradebookCategory(Galsanex.Platform.Application.Data.tw_GradebookCategory obj) : base(obj)
        { }

        #region System Related

        /// <summary>
        /// Returns a result from the current instance of the DataContext for interaction with the database entity object
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // LINQ to SQL measures CommandTimeout in seconds, so 36000 allows a single command to
            // run for up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Returns a new instance of your DataContext to do 
        /// methods not defined or supported by the framework
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway instance only to reach the instance method GetDataContext.
                // Static helpers therefore get a fresh context with the same connection string and
                // timeout, and each caller owns that context and must dispose it.
                return new GradebookCategory().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// The value representing this object type in the database for the system to use as a reference
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type GradebookCategory does not have its SystemClassId set!");
        }

        /// <summary>
        /// The name of the securable in the database for the system to use to associate permissions
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "GradebookCategory";
            }
        }
        #endregion

        /// <summary>
        /// CRUD logic keyed by Guid, with searches returning Full objects. Its static helpers below
        /// build on the inherited Search, New, Update and Delete.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<GradebookCategory, tw_GradebookCategory, Full, System.Guid, App>
        {
            public static PagedResult<GradebookCategory.Full> GetByGradebookID(System.Guid GradebookID, QueryModifier modifier = null)
            {

                // A modifier passed in by the caller is not copied. The gradebook filter is added
                // to the caller's own object.
                modifier = modifier ?? new QueryModifier();
                // The filter is passed as strings: the type name of System.Guid and the text form
                // of the id.
                modifier.AddColumnFilter(new ColumnFilter("GradebookID", typeof(System.Guid).ToString(), GradebookID.ToString()));
                return Search(modifier);
            }

            public static GradebookCategory NewWithGradebookID(System.Guid GradebookID)
            {
                // The new category is preset with the target GradebookID but is not stored until
                // Update is called on it.
                GradebookCategory category = New(new ParameterDictionary().AddTo("GradebookID", GradebookID));
                return category;
            }

            public static Common.Lib.Validation.ValidationResultCollection CopyFrom(Guid FromGradebookID, Guid ToGradebookID)
            {
                // All copies share one transaction. If any Update fails, Complete is skipped and
                // disposing the scope rolls back every insert; for example, with three source
                // categories and a failure on the second, none is kept.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {

                    Common.Lib.Validation.ValidationResultCollection results = Common.Lib.Validation.ValidationResultCollection.Success;

                    // Only Title and WeightPercentage carry over. Each copy gets its own new key
                    // from New.
                    PagedResult<GradebookCategory.Full> categories = GetByGradebookID(FromGradebookID, null);
                    // When the source gradebook has no categories, the method returns Success,
                    // writes nothing and still completes the scope.
                    if (categories != null && categories.Count > 0)
                    {
                        foreach (GradebookCategory.Full category in categories)
                        {

                            GradebookCategory newCategory = NewWithGradebookID(ToGradebookID);
                            newCategory.Title = category.Title;
                            newCategory.WeightPercentage = category.WeightPercentage;
                            // The += operator accumulates results, so a failure in any iteration
                            // still decides whether the transaction commits.
                            results += Update(newCategory);
                        }
                    }

                    if (results.WasSuccessful) scope.Complete();
                    return results;
                }

            }

            /// <summary>
            /// Joins categories to the gradebooks of the given course and orders them by title. The
            /// objects it returns carry only Title; every other property keeps its default value.
            /// </summary>
            public static List<GradebookCategory> GetAllByCourseID(Guid CourseID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var items = from c in ctx.tw_GradebookCategories
                                join gb in ctx.tw_Gradebooks on c.GradebookID equals gb.GradebookID
                                where gb.CourseID == CourseID
                                orderby c.Title
                                select new GradebookCategory
                                {
                                    Title = c.Title
                                };

                    // ToList runs the query while the context is still open, before the using
                    // block disposes it.
                    return items.ToList();

                }
            }

            public static List<GradebookCategory> GetForGradebook(Guid GradebookID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Each object is built from the entity through the entity constructor, and its
                    // Title is then assigned from the same column.
                    var items = from c in ctx.tw_GradebookCategories
                                where c.GradebookID == GradebookID
                                orderby c.Title
                                select new GradebookCategory(c) { Title = c.Title }; ;

                    return items.ToList();

                }
            }

            /// <summary>
            /// Makes a gradebook's stored categories match the submitted list. Submitted ids that
            /// are already stored are updated, other entries are inserted with their given id, and
            /// stored categories missing from the list are deleted.
            /// </summary>
            public static Common.Lib.Validation.ValidationResultCollection ReconcileCategories(Guid GradebookID, bool UseWeighting, List<GradebookCategory> Categories)
            {

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {

                    Common.Lib.Validation.ValidationResultCollection results = Common.Lib.Validation.ValidationResultCollection.Success;

                    // A null list counts as empty. With weighting off, an empty list deletes every
                    // stored category; with weighting on, it fails because the total is 0.
                    Categories = Categories ?? new List<GradebookCategory>();

                    if (UseWeighting)
                    {
                        string msg = "";
                        // Null weights count as zero here, so a category without a weight fails
                        // this check.
                        bool errZeroCats = Categories.Where(x => x.WeightPercentage.GetValueOrDefault() == 0).Count() > 0;
                        if (errZeroCats)
                        {
                            msg += "All Categories must have a weight greater than zero.<br/>";
                        }
                        int total = Categories.Select(x => x.WeightPercentage.GetValueOrDefault()).Sum();
                        // For example, weights of 50, 30 and 20 pass. Weights of 50, 30 and 10 add
                        // up to 90, and the message ends with "add up to 90". Both messages can
                        // appear together, the first ending in a line break.
                        if (total != 100)
                        {
                            msg += "The weights of the categories must add to 100!  They currently add up to " + total;
                        }

                        if (!String.IsNullOrEmpty(msg))
                        {
                            results.AddResult(new Common.Lib.Validation.ValidationResult()
                            {
                                ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Fatal,
                                Message = msg
                            });
                            // Returns before any write, so an invalid weighting leaves the
                            // database untouched.
                            return results;
                        }
                    }



                    // The gradebook's weighting flag is updated inside the same transaction, so
                    // the change is undone if a later category write fails.
                    Gradebook gb = Gradebook.App.Get(GradebookID);
                    if(gb.UseGradbookCategoryWeighting != UseWeighting)
                    {
                        gb.UseGradbookCategoryWeighting = UseWeighting;
                        results += Gradebook.App.Update(gb);
                    }


                    // This list is the set of stored rows. Matched entries are removed from it
                    // inside the loop, so whatever remains afterwards is what the method deletes.
                    List<GradebookCategory.Full> oldCategories = GradebookCategory.App.GetByGradebookID(GradebookID, null).PagedData;
                    foreach (GradebookCategory category in Categories)
                    {

                        // Matches by GradebookCategoryID. A submitted category whose id is not
                        // stored for this gradebook becomes a new record that keeps that id.
                        GradebookCategory.Full existingCategory = oldCategories.Where(x => x.GradebookCategoryID == category.GradebookCategoryID).FirstOrDefault();
                        // Reusing the stored Full object keeps the fields that this method does
                        // not overwrite.
                        GradebookCategory newCategory = existingCategory ?? New();
                        {
                            if(existingCategory == null)
                            {

                                newCategory.GradebookCategoryID = category.GradebookCategoryID;
                            }
                            else
                            {
                                oldCategories.Remove(existingCategory);
                            }
                            // Switching weighting off clears every weight, so turning it back on
                            // later requires new weights to be entered.
                            if (UseWeighting)
                                newCategory.WeightPercentage = category.WeightPercentage;
                            else
                                newCategory.WeightPercentage = null;

                            newCategory.Title = category.Title;
                            // The target gradebook is assigned to every category, whatever
                            // GradebookID the submitted object held.
                            newCategory.GradebookID = GradebookID;
                        }

                        results += Update(newCategory);
                    }

                    foreach (GradebookCategory.Full category in oldCategories)
                    {
                        // Any failed delete leaves the results unsuccessful, which rolls back the
                        // updates made above as well.
                        results += GradebookCategory.App.Delete(category.GradebookCategoryID, true);
                    }

                    if (results.WasSuccessful) scope.Complete();
                    return results;
                }

            }
        }

        public class SystemFilters
        {
        }

        /// <summary>
        /// Attached to GradebookCategory through the class attribute. It checks dependent records
        /// before a category is removed.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                GradebookCategory instance = (to_delete as GradebookCategory);
                // An object that is not a GradebookCategory passes with Success and no checks.
                if (instance is null)
                    return results;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string cascadeWarning = "";
                    var gbe = GradebookEntry.App.GetByGradebookCategoryID(instance.GradebookCategoryID, null);
                    // Any referencing entry blocks the delete with an exception result; for
                    // example, four entries produce a message showing 4 in bold.
                    if (gbe != null && gbe.TotalRecords > 0)
                        results += ValidationResult.Exception($"Cannot delete because <b>{gbe.TotalRecords}</b> Gradebook Entries are using this Gradebook Categories for Gradebook Category");

                    if (!String.IsNullOrEmpty(cascadeWarning))
                    {
                        if (results.WasSuccessful)
                        {
                            results.AddResult(new ValidationResult
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Query,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + cascadeWarning
                            });

                        }
                    }

                    if (results.WasSuccessful) scope.Complete();
                    return results;
                }

            }

        }

        /// <summary>
        /// Sets the XML type name and namespace used when a Full object is serialized.
        /// </summary>
        [XmlType("GradebookCategoryFull", Namespace = @"https://schemas.example/schemas/GradebookCategoryFull")]
        public class Full: GradebookCategory, IExtend<GradebookCategory, Full>
        {
            public Full() { }

            /// <summary>
            /// The object and array constructors fill the instance through ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj) => ApplicationCommon.Apply(this, obj);

            public Full(Object[] args) => ApplicationCommon.Apply(this, args);

            /// <summary>
            /// Filled from the Gradebook Title named in the ForeignKey attribute on GradebookID.
            /// </summary>
            [DataField]
            [NiceName("Gradebook")]
            public string GradebookTitle { get; set; }

            /// <summary>
            /// These two flags have no DataField attribute, unlike the mapped properties.
            /// </summary>
            public bool UseGradebookCategoryWeighting { get; set; }
            public bool RemoveCategory { get; set; }
        }

        public class GradebookCategoryPickList: PickList
        {

            /// <summary>
            /// Lists every category as an item whose text is the Title and whose value is the id as
            /// a string, sorted by Title.
            /// </summary>
            public override List<PickListItem> GetItems(Object key)
            {
                var items = new List<PickListItem>();
                // With a null modifier, EnsureDefaultSorting supplies a Title sort.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<GradebookCategory.Full> datas = null;
                bool skip = false;

                ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
                if (param is null)
                    skip = true; 

                if (!skip)
                    datas = App.Search(modifier); 

                // An empty result produces one placeholder item with a null value instead of an
                // empty list.
                if (datas is null || datas.TotalRecords == 0)
                    return new List<PickListItem> { new PickListItem("None to display", null) };

                foreach (var item in datas) 
                    items.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.GradebookCategoryID)));

                return items;
            }

            /// <summary>
            /// The setter discards any value it is given, so this picklist always operates on
            /// GradebookCategory.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(GradebookCategory); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.GradebookCategoryView); } }

        }


    }
}
