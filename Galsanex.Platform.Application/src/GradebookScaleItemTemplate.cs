using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;



namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Saves run the uniqueness checks in Validates, and deletes run the usage check in
    /// CascadingDelete.
    /// </summary>
    [GradebookScaleItemTemplate.Validates, GradebookScaleItemTemplate.CascadingDelete]
    public partial class GradebookScaleItemTemplate : GalsanexPlatformObject<GradebookScaleItemTemplate, tw_GradebookScaleItemTemplate>
    {
        #region Property Members
#region GradebookScaleItemTemplateID

        /// <summary>
        /// A property GradebookScaleItemTemplateID of type System.Guid
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's GradebookScaleItemTemplateID column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        [PrimaryKey()]
				[NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
[NiceName("Gradebook Scale Item Template")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[Hidden]
[Disabled]
public System.Guid GradebookScaleItemTemplateID
{
    get;set;
}

        #endregion

#region GradebookScaleTemplateID

        /// <summary>
        /// A property GradebookScaleTemplateID of type System.Guid
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's GradebookScaleTemplateID column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        [ForeignKey(typeof(GradebookScaleTemplate), "Title", "GradebookScaleTemplateTitle", "Gradebook Scale Template")]
			  [PicklistField(PicklistName = typeof(GradebookScaleTemplate.GradebookScaleTemplatePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Simple)]
        [IsRequired()]
[NiceName("Gradebook Scale Template")]
[Sortable()]
[DataField()]
[DoNotEncode()]
public System.Guid GradebookScaleTemplateID
{
    get;set;
}

        #endregion

#region Abbreviation

        /// <summary>
        /// A property Abbreviation of type System.String
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's Abbreviation column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        			[Galsanex.Common.Lib.Application.StringLength(10)]
				[NewValue("")]
        [IsRequired()]
[NiceName("Grade Symbol", "This is the symbol you will use to award a grade. For example, if you are using traditional letter grades, you could enter any letter between A and F here, such as B+.")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[Searchable()]
public string Abbreviation
{
    get;set;
}

        #endregion

#region AtLeast

        /// <summary>
        /// A property AtLeast of type System.Decimal
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's AtLeast column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        				[NewValue(0)]
        [IsRequired()]
[NiceName("Minimum Value Needed to Earn Grade (%)", "This is the minimum value (usually between 0% - 100%) that a student needs to earn on an assignment in order to receive the grade symbol above. For example, you enter 90% here, then that is the minimum amount a student must earn to receive the grade symbol in the field above (e.g., A-) on an assignment.")]
[Sortable()]
[DataField()]
[DoNotEncode()]
public decimal AtLeast
{
    get;set;
}

        #endregion

#region WhenEntered

        /// <summary>
        /// A property WhenEntered of type System.Decimal
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's WhenEntered column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        				[NewValue(0)]
        [IsRequired()]
[NiceName("Assigned Value (%)", "This is the value (usually between 0% and 100%) that the student will earn on an assignment when a teacher enters the grade symbol from the field above. E.g., if the grade symbol is a B and the assigned value is 85%, then the student will earn an 85% when the teacher enters the symbol B for the grade.")]
[Sortable()]
[DataField()]
[DoNotEncode()]
public decimal WhenEntered
{
    get;set;
}

        #endregion

#region Active

        /// <summary>
        /// A property Active of type System.Boolean
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's Active column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        				[NewValue(true)]
        [IsRequired()]
[NiceName("Active")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
public bool Active
{
    get;set;
}

        #endregion

#region Created

        /// <summary>
        /// A property Created of type System.DateTime
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's Created column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        				[NewValue(NewValue.SpecialValue.Now)]
        [IsRequired()]
[NiceName("Created")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[Disabled]
public System.DateTime Created
{
    get;set;
}

        #endregion

#region CreatedBy

        /// <summary>
        /// A property CreatedBy of type System.Guid
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's CreatedBy column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        [NiceName("Created By")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[Disabled]
public System.Guid? CreatedBy
{
    get;set;
}

        #endregion

#region Modified

        /// <summary>
        /// A property Modified of type System.DateTime
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's Modified column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        				[NewValue(NewValue.SpecialValue.Now)]
        [IsRequired()]
[NiceName("Modified")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[Disabled]
public System.DateTime Modified
{
    get;set;
}

        #endregion

#region ModifiedBy

        /// <summary>
        /// A property ModifiedBy of type System.Guid
        /// <para>This property links to the database's GradebookScaleItemTemplate table and it's ModifiedBy column using the Linq library on this GalsanexPlatformObject.</para>
        /// </summary>
        [NiceName("Modified By")]
[Sortable()]
[DataField()]
[DoNotEncode()]
[Disabled]
public System.Guid? ModifiedBy
{
    get;set;
}

        #endregion

        #endregion

        #region Extenders

        #region Full

        /// <summary>
        /// An extender class for GradebookScaleItemTemplate that adds the following custom join based members: GradebookScaleTemplateTitle.
        /// </summary>
        [XmlType("GradebookScaleItemTemplateFull", Namespace = "https://www.studentrecords.example/schemas/GradebookScaleItemTemplateFull")]
        public class Full : GradebookScaleItemTemplate, IExtend<GradebookScaleItemTemplate, GradebookScaleItemTemplate.Full>
        {
            public Full() { }
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

#region GradebookScaleTemplateTitle

            /// <summary>
            /// A property GradebookScaleTemplateTitle of type System.String
            /// <para>This property links to the database's GradebookScaleItemTemplate table and it's GradebookScaleTemplateTitle column using the Linq library on this GalsanexPlatformObject.</para>
            /// </summary>
            [DataField()]
[NiceName("Gradebook Scale Template")]
public string GradebookScaleTemplateTitle
{
    get;set;
}

#endregion
        }

        #endregion
        #endregion

        #region Constructors
        public GradebookScaleItemTemplate()
            : base()
        {
            
        }
        public GradebookScaleItemTemplate(tw_GradebookScaleItemTemplate obj)
            : base(obj)
        {

        }
        #endregion

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a query up to 10 hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read builds a new context on a throwaway instance, so every caller owns it and must
        /// dispose it, as the using blocks here do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new GradebookScaleItemTemplate().GetDataContext() as PlatformDataContext;
            }
        }

        #region Rights System

        #region GetSystemClassId

        public override int GetSystemClassId()
        {
            // Always throws, so any rights check that asks this type for its system class id
            // fails.
            throw new Exception("The type GradebookScaleItemTemplate does not have its SystemClassId set!");
        }

        #endregion
        #region SecurableName

        public override string SecurableName
        {
            get { return "GradebookScaleItemTemplate"; }
        }

        #endregion

        #endregion

        #region Application Layer

        #region App

        public partial class App : GalsanexCrudApplicationLogic<Galsanex.Platform.Application.GradebookScaleItemTemplate, Galsanex.Platform.Application.Data.tw_GradebookScaleItemTemplate, Galsanex.Platform.Application.GradebookScaleItemTemplate.Full, System.Guid, GradebookScaleItemTemplate.App>
        {

public static PagedResult<GradebookScaleItemTemplate.Full> GetByGradebookScaleTemplateID (System.Guid GradebookScaleTemplateID, QueryModifier modifier = null)
{
    // A caller's non-null modifier is changed in place: the scale filter is added to the caller's
    // object.
    modifier = modifier ?? new QueryModifier();
    modifier.AddColumnFilter(new ColumnFilter("GradebookScaleTemplateID","System.Guid",GradebookScaleTemplateID.ToString()));
    return Search(modifier);
}

/// <summary>
/// Presets the scale foreign key so the new item starts inside that scale. Other fields keep their
/// NewValue defaults: empty symbol, 0 minimum, 0 assigned value, active.
/// </summary>
public static GradebookScaleItemTemplate NewWithGradebookScaleTemplateID(System.Guid GradebookScaleTemplateID)
{
    var item = New(new ParameterDictionary().AddTo("GradebookScaleTemplateID", GradebookScaleTemplateID));
    return item;
}
/// <summary>
/// The scale items of the gradebooks of the snapshot's course (see GetForCourse).
/// </summary>
public static List<GradebookScaleItemTemplate> GetForGradebookStudentProgress(System.Guid GradebookStudentProgressID)
{
    using (var ctx = NewDataContext)
    {
        var CourseID = ctx.tw_GradebookStudentProgresses.Where(p => p.GradebookStudentProgressID == GradebookStudentProgressID).Select(p => p.CourseID).FirstOrDefault();
        return GetForCourse(CourseID);
    }
}

public static List<GradebookScaleItemTemplate> GetForCourse(System.Guid CourseID)
{
    using (var ctx = NewDataContext)
    {
        // The join yields one row per gradebook of the course that uses the scale. If two such
        // gradebooks share a scale, each of its items appears twice.
        var templates =
            from i in ctx.tw_GradebookScaleItemTemplates
            join gb in ctx.tw_Gradebooks on i.GradebookScaleTemplateID equals gb.GradebookScaleTemplateID
            where gb.CourseID == CourseID select new
            GradebookScaleItemTemplate(i)
            {
                AtLeast = i.AtLeast
            };

        // Orders by highest minimum first, e.g. minimums 70, 90, 80 come back as 90, 80, 70.
        return templates.OrderByDescending(x => x.AtLeast).ToList();
    }
}

            /// <summary>
            /// The scale items of the gradebook the entry belongs to, highest minimum first (as
            /// GetForCourse orders them).
            /// </summary>
            public static List<GradebookScaleItemTemplate> GetForEntry(Guid GradebookEntryID)
            {
                using (var ctx = NewDataContext)
                {
                    var scales = ctx.tw_GradebookEntries.Where(e => e.GradebookEntryID == GradebookEntryID).Select(e => e.tw_Gradebook.GradebookScaleTemplateID);
                    return ctx.tw_GradebookScaleItemTemplates.Where(i => scales.Contains(i.GradebookScaleTemplateID)).OrderByDescending(i => i.AtLeast)
                        .Select(i => new GradebookScaleItemTemplate(i) { AtLeast = i.AtLeast }).ToList();
                }
            }
        }

        #endregion
        #endregion
        #region Overrides
        #region SystemFilters

        public class SystemFilters
        {
            
        }
        #endregion

        #region Validates

        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var item = This as GradebookScaleItemTemplate;
                // A null modifier makes the search build its own. A null PagedData becomes an
                // empty list, which reports no conflicts rather than failing.
                var existing = App.GetByGradebookScaleTemplateID(item.GradebookScaleTemplateID, null).PagedData ?? new List<GradebookScaleItemTemplate.Full>();

                // Excluding the item's own ID lets an existing item be re-saved with its unchanged
                // minimum without clashing with itself. Decimal equality is exact, so 90 and 90.0
                // clash but 90 and 90.01 do not.
                var existingAtLeast = existing.Where(x => x.AtLeast == item.AtLeast && x.GradebookScaleItemTemplateID != item.GradebookScaleItemTemplateID).FirstOrDefault();
                if(existingAtLeast != null)
                {
                    results.AddResult("AtLeast","The At Least value is already used by " + existingAtLeast.Abbreviation + " in this Gradebook Scale.  At Least must be unique per Scale Item.");
                }

                // Uses string ==, which is ordinal and case-sensitive, so "B+" and "b+" count as
                // different symbols. Both checks always run, so one save can report both errors.
                var existingAbbreviation = existing.Where(x => x.Abbreviation == item.Abbreviation && x.GradebookScaleItemTemplateID != item.GradebookScaleItemTemplateID).FirstOrDefault();
                if(existingAbbreviation != null)
                {
                    results.AddResult("Abbreviation","The Abbreviation value is already used by " + existingAbbreviation.Abbreviation + " in this Gradebook Scale.  Abbreviation must be unique per Scale Item.");
                }

                return results;
            }
        }


        #endregion

        #region CascadingDelete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var Item = to_delete as GradebookScaleItemTemplate;
                // Anything that is not a GradebookScaleItemTemplate passes with no checks.
                if (Item == null) return results;

                // The usage count runs inside a read-committed scope. The scope is completed only
                // when no error was added; otherwise it is disposed without completing.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    var entriesUsingTemplate = RegistrationJoinGradebookEntry.App.GetByGradebookScaleItemTemplateID(Item.GradebookScaleItemTemplateID);

                    // Any use in a grade entry blocks the delete. The message shows the count,
                    // e.g. "<b>3</b> Gradebook Entries".
                    if(entriesUsingTemplate.Count > 0)
                    {
                        results += ValidationResult.Exception("Cannot delete because <b>"+entriesUsingTemplate.Count+"</b> Gradebook Entries are using this Scale Item in their assessment.");
                    }



                    string str = "";
                    if (!String.IsNullOrEmpty(str) && results.WasSuccessful)
                        results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + str });
                    if(results.WasSuccessful)
                        ts.Complete();
                    return results;
                }
            }
        }

        #endregion
        #endregion


        #region GradebookScaleItemTemplatePickList

        public class GradebookScaleItemTemplatePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

			          // Items are listed in Abbreviation order. Each shows its symbol as text and
			          // its ID as the value.
			          QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Abbreviation");
								PagedResult<GradebookScaleItemTemplate.Full> coll = null;
								bool passed = true;
								

								ParameterDictionary args = key as ParameterDictionary ?? new ParameterDictionary();



				// The GradebookScaleItemTemplateID key is optional. When it is given, the list
				// narrows to that single item. Without it, every item across all scales is listed.
				var _GradebookScaleItemTemplateID = args.ContainsKey("GradebookScaleItemTemplateID") ? args["GradebookScaleItemTemplateID"] : null;
				if(_GradebookScaleItemTemplateID != null)
				    qm.AddSearch("GradebookScaleItemTemplateID",_GradebookScaleItemTemplateID.ToString());

				if(passed) coll = GradebookScaleItemTemplate.App.Search(qm);

                

                // An empty or null result still gives a one-entry list, "None to display", with a
                // null value. Callers never get an empty list and must handle the null value.
                if (coll == null || coll.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display", null) };
                foreach (var item in coll)
                    ret.Add(
                            new PickListItem(
                                Convert.ToString(item.Abbreviation),
                                Convert.ToString(item.GradebookScaleItemTemplateID)
                                )
                            );
                
                return ret;
            }

            /// <summary>
            /// The setter ignores its value; the type is fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(GradebookScaleItemTemplate); } set { } }
            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.GradebookScaleItemTemplateView); }
            }
        }
        #endregion
    }
}
