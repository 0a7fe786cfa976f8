/*
 * Models one stored link between a core requirement area and a course, with attributes that
 * declare keys, foreign keys, picklists and uniqueness. The nested App class supplies lookups and
 * factory methods, and Get(areaID, courseID) is the single pair lookup that AddTo and Validates
 * both build on to keep one record per pair. Full adds display titles, and AdditionalSelections
 * maps them to expressions over related rows. The picklist lists existing join IDs, and the delete
 * hook runs inside a read-committed transaction and can ask for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Web;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The two attributes name the nested Validates and CascadingDelete classes below, tying the
    /// duplicate check and the delete hook to this type.
    /// </summary>
    [CoreRequirementAreaJoinCourse.Validates, CoreRequirementAreaJoinCourse.CascadingDelete]
    public class CoreRequirementAreaJoinCourse : GalsanexPlatformObject<CoreRequirementAreaJoinCourse, tw_CoreRequirementAreaJoinCourse>
	{
		/// <summary>
		/// CoreRequirementAreaJoinCourseID
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired(), NiceName("Core Requirement Area Join Course"), Sortable(), DataField, DoNotEncode(),Hidden(), Disabled()]
		public Guid CoreRequirementAreaJoinCourseID { get; set; }
		/// <summary>
		/// CoreRequirementAreaID
		/// </summary>
		[ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area"), IsRequired(), NiceName("Core Requirement Area"), Sortable(), DataField, PicklistField(PicklistName=typeof(CoreRequirementAreasForCoreRequirementJoinPickList),Mode= Common.Admin.Views.PicklistMode.Dynamic,DynamicPropertyName="CoreRequirementJoinID"), DoNotEncode()]
        [UniqueValue(UniqueOnPropertyName = "CourseID")]
        public Guid CoreRequirementAreaID { get; set; }
		/// <summary>
		/// CourseID
		/// </summary>
		[ForeignKey(typeof(Course), "Title", "CourseTitle", "Course"), IsRequired(), NiceName("Course"), Sortable(), DataField,PicklistField(PicklistName=typeof(Course.CoursePickList),Mode= Common.Admin.Views.PicklistMode.Dynamic), DoNotEncode()]
		public Guid CourseID { get; set; }
		/// <summary>
		/// Created
		/// </summary>
		[NewValue(NewValue.SpecialValue.Now), IsRequired(), NiceName("Created"), Sortable(), DataField, DoNotEncode(), Disabled()]
		public DateTime Created { get; set; }
		/// <summary>
		/// CreatedBy
		/// </summary>
		[NiceName("Created By"), Sortable(), DataField, DoNotEncode(), Disabled()]
		public Guid? CreatedBy { get; set; }
		/// <summary>
		/// Modified
		/// </summary>
		[NewValue(NewValue.SpecialValue.Now), IsRequired(), NiceName("Modified"), Sortable(), DataField, DoNotEncode(), Disabled()]
		public DateTime Modified { get; set; }
		/// <summary>
		/// ModifiedBy
		/// </summary>
		[NiceName("Modified By"), Sortable(), DataField, DoNotEncode(), Disabled()]
		public Guid? ModifiedBy { get; set; }


		/// <summary>
		/// Parameterless constructor, used by NewDataContext below to reach the instance-level
		/// GetDataContext.
		/// </summary>
		public CoreRequirementAreaJoinCourse()
		{
		}

		/// <summary>
		/// Wraps an existing tw_CoreRequirementAreaJoinCourse row by handing it to the base
		/// constructor.
		/// </summary>
		public CoreRequirementAreaJoinCourse(tw_CoreRequirementAreaJoinCourse obj)
		    : base(obj)
		{
		}

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// The context is built from GetConnectionString each time, so every call yields a
			// separate context that the caller must dispose.
			PlatformDataContext ctx = new PlatformDataContext(GetConnectionString());
			// CommandTimeout is in seconds, so 10 * 60 * 60 = 36000 seconds, a ten-hour limit per
			// command.
			ctx.CommandTimeout = 10 * 60 * 60;
			return ctx;
		}

		protected static Platform.Application.Data.PlatformDataContext NewDataContext
		{
			// A throwaway instance is created only to call the instance method; the cast succeeds
			// because GetDataContext above always returns a PlatformDataContext.
			get { return new CoreRequirementAreaJoinCourse().GetDataContext() as Platform.Application.Data.PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Always throws, so any caller that asks this type for its system class id fails
			// instead of getting a number.
			throw new Exception("The type CoreRequirementAreaJoinCourse does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				// Fixed name under which this type is looked up for access rights.
				return "CoreRequirementAreaJoinCourse";
			}
		}

        /// <summary>
        /// Gives Full its own XML type name and namespace, so it serializes separately from the
        /// base entity.
        /// </summary>
        [XmlType("CoreRequirementAreaJoinCourseFull", Namespace = "https://www.jalmevo.com/schemas/CoreRequirementAreaJoinCourseFull")]
        public class Full : CoreRequirementAreaJoinCourse, IExtend<CoreRequirementAreaJoinCourse, Full>
        {
            public Full() { }
            /// <summary>
            /// Hands the given object to ApplicationCommon.Apply together with this new instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            /// <summary>
            /// Same as above, but passes an argument array to ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Title of the linked area, named to match the third argument of the ForeignKey
            /// attribute on CoreRequirementAreaID.
            /// </summary>
            [DataField]
            [NiceName("Core Requirement Area")]
            public string CoreRequirementAreaTitle { get; set; }
            
            /// <summary>
            /// Title of the linked course, matching the CourseID foreign key's third argument.
            /// </summary>
            [DataField]
            [NiceName("Course")]
            public string CourseTitle { get; set; }

            //Because of the way we join this to CoreRequirementJoinCourse, we KNOW that this is actually a join for a core requirement.
            public string CoreRequirementTitle { get; set; }
            /// <summary>
            /// These properties carry no DataField attribute; their names match the keys added in
            /// AdditionalSelections, and NewFull sets four of them directly.
            /// </summary>
            public string CaptureType { get; set; }
            public string ProgramTitle { get; set; }
            public string ProgramGroupTitle { get; set; }
            public string CourseTermTitle { get; set; }
            public Guid? CourseTermID { get; set; }
        }

        public class App : GalsanexCrudApplicationLogic<CoreRequirementAreaJoinCourse, tw_CoreRequirementAreaJoinCourse, Full, Guid, CoreRequirementAreaJoinCourse.App>
        {
            /// <summary>
            /// A null modifier is replaced with a new one; otherwise the filter is added to the
            /// caller's own modifier object, so reusing that modifier keeps the filter.
            /// </summary>
            public static PagedResult<Full> GetByCoreRequirementAreaID(Guid CoreRequirementAreaID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("CoreRequirementAreaID", typeof(Guid).FullName, CoreRequirementAreaID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates a new unsaved record with only the area ID preset through the parameter
            /// dictionary.
            /// </summary>
            public static CoreRequirementAreaJoinCourse NewWithCoreRequirementAreaID(Guid CoreRequirementAreaID)
            {
                var _CoreRequirementAreaJoinCourse = New(new ParameterDictionary()
					.AddTo("CoreRequirementAreaID", CoreRequirementAreaID));

                return _CoreRequirementAreaJoinCourse;
            }
            
            /// <summary>
            /// Mirror of GetByCoreRequirementAreaID, filtering on CourseID instead.
            /// </summary>
            public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("CourseID", typeof(Guid).FullName, CourseID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates a new unsaved record with only the course ID preset.
            /// </summary>
            public static CoreRequirementAreaJoinCourse NewWithCourseID(Guid CourseID)
            {
                var _CoreRequirementAreaJoinCourse = New(new ParameterDictionary()
					.AddTo("CourseID", CourseID));

                return _CoreRequirementAreaJoinCourse;
            }

            /// <summary>
            /// Each key names a Full property and each expression walks the row's navigation path,
            /// e.g. area, then core requirement join, then core requirement, then Title.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_CoreRequirementAreaJoinCourse, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var d = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_CoreRequirementAreaJoinCourse, object>>>();

                d.Add("CoreRequirementTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_CoreRequirement.Title);
                d.Add("CourseTermTitle", x => x.tw_Course.tw_Term.Title);
                d.Add("CourseTermID", x => x.tw_Course.TermID);
                d.Add("CaptureType", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.CaptureType);
                d.Add("ProgramTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_Program.Title);
                d.Add("ProgramGroupTitle", x => x.tw_CoreRequirementArea.tw_CoreRequirementJoin.tw_ProgramGroup.Title);

                return d;
            }

            /// <summary>
            /// With a null ID the result comes from a plain New(); with an ID, that first object is
            /// replaced by one preset with the area ID.
            /// </summary>
            public static Full NewFull(Guid? CoreRequirementAreaID)
            {
                var output = new Full(New());

                if (CoreRequirementAreaID != null)
                {
                    output = new Full(NewWithCoreRequirementAreaID(CoreRequirementAreaID.Value));

                    // The area's Full view supplies the requirement context; if it is not found,
                    // the four titles stay null and only the ID is set.
                    var cra = CoreRequirementArea.App.GetFull(CoreRequirementAreaID.Value);

                    if (cra != null)
                    {
                        output.CaptureType = cra.CaptureType;
                        output.ProgramGroupTitle = cra.ProgramGroupTitle;
                        output.ProgramTitle = cra.ProgramTitle;
                        output.CoreRequirementTitle = cra.CoreRequirementTitle;
                    }
                }

                return output;
            }

            /// <summary>
            /// Returns the first record matching both IDs, or null when the pair has no record; the
            /// context is disposed before the result is returned.
            /// </summary>
            public static Full Get(Guid CoreRequirementAreaID, Guid CourseID)
            {
                using (var ctx = NewDataContext)
                {
                    // Passing null to search_query supplies no extra modifier, so only the two
                    // equality filters narrow the query.
                    var q = search_query(ctx, null).Where(j => j.CoreRequirementAreaID == CoreRequirementAreaID && j.CourseID == CourseID);

                    return q.FirstOrDefault();
                }
            }

            /// <summary>
            /// Idempotent add: when the pair already exists nothing is written and Success is
            /// returned.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid CoreRequirementAreaID, Guid CourseID)
            {
                var output = ValidationResultCollection.Success;

                var i = Get(CoreRequirementAreaID, CourseID);

                if (i == null)
                {
                    // The new record gets its area ID through the factory and its course ID by
                    // assignment, then Update's results are merged into output.
                    var ncrajc = NewWithCoreRequirementAreaID(CoreRequirementAreaID);
                    ncrajc.CourseID = CourseID;
                    output += Update(ncrajc);
                }

                return output;
            }
		}

        /// <summary>
        /// Empty container; it defines no filters.
        /// </summary>
        public class SystemFilters
        {
        }

        public class CoreRequirementAreaJoinCoursePickList : PickList
        {
            /// <summary>
            /// Lists existing join records, optionally narrowed by a
            /// "CoreRequirementAreaJoinCourseID" entry in a ParameterDictionary key.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var List = new List<PickListItem>();
                
                // Results are sorted by the join ID by default.
                var mods = QueryModifier.EnsureDefaultSorting(null, "CoreRequirementAreaJoinCourseID");

                PagedResult<CoreRequirementAreaJoinCourse.Full> res = null;

                bool DoSearch = true;

                // A key that is not a ParameterDictionary, or is null, leaves the search
                // unfiltered.
                ParameterDictionary pd = key as ParameterDictionary;

                if (pd != null && pd.ContainsKey("CoreRequirementAreaJoinCourseID"))
                {
                    var v = pd["CoreRequirementAreaJoinCourseID"];

                    // A present but null entry is ignored, so the search stays unfiltered.
                    if (v != null)
                        mods.AddSearch("CoreRequirementAreaJoinCourseID", v.ToString());
                }

                if (DoSearch) res = CoreRequirementAreaJoinCourse.App.Search(mods);

                // An empty or missing result yields one placeholder item whose value is null.
                if (res == null || res.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }
                else
                {
                    // Each item uses the join ID as both its display text and its value.
                    foreach (var x in res)
                        List.Add(new PickListItem(Convert.ToString(x.CoreRequirementAreaJoinCourseID), Convert.ToString(x.CoreRequirementAreaJoinCourseID)));

                    return List;
                }
            }

            //Tells the picklist attribute what type this operates on & what access rights it requires.
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(CoreRequirementAreaJoinCourse);
                }
                // Assignments are ignored, so the operating type is always this entity.
                set
                {
                    //noop
                }
            }

            public override Type FinderType
            {
                get
                {
                    // Names the view type used as this picklist's finder.
                    return typeof(CoreRequirementAreaJoinCourseView);
                }
            }
        }

        /// <summary>
        /// Need to make sure the course is unique. 
        /// </summary>
        public class Validates : global::Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Example: saving a record for area A and course C when another record with a
            /// different ID already links A and C yields an error on CoreRequirementAreaID;
            /// re-saving the same record passes because the IDs match.
            /// </summary>
            public override ValidationResultCollection Validate()
            {
                var output = ValidationResultCollection.Success;

                var crc = (This as CoreRequirementAreaJoinCourse);

                var e = App.Get(crc.CoreRequirementAreaID, crc.CourseID);

                if (e != null && e.CoreRequirementAreaJoinCourseID != crc.CoreRequirementAreaJoinCourseID)
                {
                    output.AddResult("CoreRequirementAreaID", "The course is already part of this Core Requirement Area.");
                    return output;
                }

                return output;
            }
        }

        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not a join record return Success without opening a transaction.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var output = ValidationResultCollection.Success;

                var item = to_delete as CoreRequirementAreaJoinCourse;

                if (item == null) return output;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string Warning = "";

                    // A confirmation-required result is added only when Warning is non-empty and
                    // nothing has failed so far.
                    if (!string.IsNullOrEmpty(Warning) && output.WasSuccessful) output.AddResult(
                        new ValidationResult()
                        {
                            Message = "Are you sure you want to delete this record?<br/><br/>" + Warning,
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmationRequired,
                        }
                        );

                    // The transaction is completed only when the result is successful.
                    if (output.WasSuccessful) ts.Complete();

                    return output;
                }
            }
        }
    }
}
