/*
 * Defines the outside-course record, whose attribute-tagged properties map onto tw_OutsideCourse
 * rows, plus nested helpers built around it. App runs the queries: base searches are projected
 * into Full, and callers can filter by super term or exclude courses linked to a core requirement
 * area. CascadingDelete runs before a course is deleted, and OutsideCoursePickList turns the
 * search results into title/ID pairs for selection lists. Every query opens its own
 * PlatformDataContext through GetDataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Core = Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    [Core.OrderedTrait]
    [OutsideCourse.CascadingDelete]
    public class OutsideCourse : GalsanexPlatformObject<OutsideCourse, tw_OutsideCourse>
    {
        /// <summary>
        /// The key is generated as a new sequential Guid and is hidden and disabled in forms, so
        /// users never enter it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewSequentialId)]
        [IsRequired]
        [NiceName("Outside Course")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid OutsideCourseID { get; set; }

        /// <summary>
        /// The course must belong to an outside super term, which is chosen through the
        /// OutsideSuperTerm picklist and is shown by its SchoolName and OutsideSuperTermTitle
        /// columns.
        /// </summary>
        [PicklistField(
			PicklistName = typeof(OutsideSuperTerm.OutsideSuperTermPickList),
			Mode = PicklistMode.PickListDivWithInputHidden
		)]
        [ForeignKey(
            typeof(OutsideSuperTerm),
            "SchoolName",
            "OutsideSuperTermTitle",
            "Outside Super Term"
        )]
        [IsRequired]
        [NiceName("Outside Super Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]					
        public System.Guid OutsideSuperTermID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]	
		[Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// This value is nullable, so a course can be saved with no credit total.
        /// </summary>
        [NiceName("Total Credits")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public Decimal? TotalCredits { get; set; }

        [NiceName("Course Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(20)]
        [NewValue("")]
        public string CourseNumber { get; set; }

        [NiceName("Program Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(20)]
        [NewValue("")]
        public string ProgramAbbreviation { get; set; }

        /// <summary>
        /// Order is required and has no NewValue default, so a new course starts at the int default
        /// of 0 unless a value is supplied.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new object and are disabled,
        /// so they are not edited in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }

		/// <summary>
		/// The department is optional and is picked through the Department picklist.
		/// </summary>
		[NiceName("Department")]
        [PicklistField(
            PicklistName = typeof(Department.DepartmentPickList),
            Mode = PicklistMode.PickListDivWithInputHidden
        )]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? DepartmentID { get; set; }

        public OutsideCourse() { }
        public OutsideCourse(tw_OutsideCourse source) : base(source) { }

        /// <summary>
        /// Each call builds a separate PlatformDataContext, and the caller must dispose it. LINQ to
        /// SQL counts CommandTimeout in seconds, so 36000 allows a command ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        /// <summary>
        /// A throwaway instance is created only to reach the instance method GetDataContext. Each
        /// read returns a new context that the caller owns, as the using block in
        /// SearchNotInCoreRequirementArea does.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get {
			    return new Galsanex.Platform.Application.OutsideCourse().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
			}
		}

        /// <summary>
        /// This always throws, so any code path that asks this type for its SystemClassId fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type OutsideCourse does not have its SystemClassId set!");
        }
        public override string SecurableName
        {
            get { return "OutsideCourse"; }
        }

        public class App : GalsanexCrudApplicationLogic<OutsideCourse, tw_OutsideCourse, OutsideCourse.Full, System.Guid, App>
        {

            public static PagedResult<OutsideCourse.Full> GetByOutsideSuperTermID(Guid OutsideSuperTermID, QueryModifier modifier = null)
            {
                // A modifier passed in by the caller is changed in place, so reusing one across
                // calls stacks up super-term filters.
                modifier = modifier != null ? modifier : new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("OutsideSuperTermID", typeof(System.Guid).ToString(), OutsideSuperTermID.ToString()));

                return Search(modifier);
            }

            public static OutsideCourse NewWithOutsideSuperTermID(Guid OutsideSuperTermID)
            {
                // OutsideSuperTermID is preset through the parameter dictionary, so the new course
                // already belongs to that super term before it is saved.
                var tobe_OutsideCourse = New(new ParameterDictionary().AddTo("OutsideSuperTermID", OutsideSuperTermID));
                return tobe_OutsideCourse;
            }
			
			public static PagedResult<Full> SearchNotInCoreRequirementArea(QueryModifier modifier, System.Guid CoreRequirementAreaID)
			{
				// The query is deferred, so Apply must run before the using block disposes ctx.
				using(PlatformDataContext ctx = NewDataContext)
				{
 					IQueryable<Full> q = BuildSearch(ctx, modifier);
					// This keeps only rows whose OutsideCourseID is absent from the
					// OutsideAssessmentID values of join rows for the given CoreRequirementAreaID.
					// It is a NOT IN subquery against the same context.
					q = q.Where(x => ctx.tw_CoreRequirementAreaJoinOutsideCourses.Where(j => j.CoreRequirementAreaID == CoreRequirementAreaID).Select(j => j.OutsideAssessmentID).Contains(x.OutsideCourseID) == false);
                    return q.Apply(ctx, modifier);
				}
			}

            public static IQueryable<Full> BuildSearch(PlatformDataContext ctx, QueryModifier modifier = null)
            {
                // Only the properties named in the initializer are assigned here. Any other value
                // in the result depends on what the Full(object) constructor takes from c.
                IQueryable<Full> q = search_query(ctx, modifier).Select(c => new Full(c)
				{
                    OutsideCourseID = c.OutsideCourseID,
					CourseNumber = c.CourseNumber,

                    Created = c.Created,
                    CreatedBy = c.CreatedBy,
                    Modified = c.Modified,
                    ModifiedBy = c.ModifiedBy,
					
					DepartmentID = c.DepartmentID,
					DepartmentTitle = c.DepartmentTitle,
					Title = c.Title,
                    Assessments = c.Assessments,
                    Include = c.Include
                });

                var cols = modifier.ColumnFilters;

                return q;
            }
		}

        public class SystemFilters
        {
		}

        public class CascadingDelete : Core.CascadingDelete
        {
            /// <summary>
            /// Any object that is not an OutsideCourse passes with Success. Otherwise the child
            /// OutsideAssessments are either deleted (Confirmed) or counted for a confirmation
            /// prompt, all inside a read-committed transaction helper.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                var tobe_OutsideCourse = to_delete as OutsideCourse;
                if (tobe_OutsideCourse == null)
                    return vrc;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string delete_message = "";
                    int deletion_count = 0;

                    var tobe_OutsideAssessmentList = OutsideAssessment.App.GetByOutsideCourseID(tobe_OutsideCourse.OutsideCourseID, null);
                    // TotalRecords is nullable, so a null or zero count skips both the delete and
                    // the prompt.
                    if (
                                tobe_OutsideAssessmentList != null &&
                                tobe_OutsideAssessmentList.TotalRecords != null &&
                                tobe_OutsideAssessmentList.TotalRecords > 0
                            )
                    {
                        if (Confirmed)
                        {
                            // Results accumulate in vrc, and the first failed child delete returns
                            // at once, before ts.Complete() is reached.
                            foreach (var tobe_OutsideAssessment in tobe_OutsideAssessmentList)
                            {
                                vrc += OutsideAssessment.App.Delete(tobe_OutsideAssessment.OutsideAssessmentID, Confirmed: true);

                                if (!vrc.WasSuccessful)
                                    return vrc;
                            }
                        }
                        else
                        {
                            // For example, 3 assessments produce "<b>3</b> Outside Assessments
                            // will also be deleted.<br/>".
                            deletion_count = tobe_OutsideAssessmentList.TotalRecords ?? 0;

                            if (deletion_count > 0)
                                delete_message += string.Format("<b>{0}</b> Outside Assessments will also be deleted.<br/>", deletion_count);
                        }
                    }

                    // Only the unconfirmed branch fills delete_message, so the confirmation result
                    // is added only when the caller has not yet confirmed and children exist.
                    if (!string.IsNullOrEmpty(delete_message) && vrc.WasSuccessful)
                        vrc.AddResult(
                                new ValidationResult()
                                {
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                                    Message = "Are you sure you want to delete this record?<br/><br/>" + delete_message
                                }
                            );

                    // The transaction is completed only when every step succeeded.
                    if (vrc.WasSuccessful)
                        ts.Complete();

                    return vrc;
                }
            }
        }

        /// <summary>
        /// Full extends the base record with display-only data: the super-term and department
        /// titles, the course's assessments and an Include flag.
        /// </summary>
        [XmlType("OutsideCourseFull", Namespace = "https://schemas.example/schemas/OutsideCourseFull")]
        public class Full : OutsideCourse, IExtend<OutsideCourse, OutsideCourse.Full>
        {
            public Full() {}
            /// <summary>
            /// Both constructors hand the source object or argument array to
            /// ApplicationCommon.Apply to fill this instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Outside Super Term")]
            public string OutsideSuperTermTitle { get; set; }
            public List<OutsideAssessment.Full> Assessments { get; set; }
            public string DepartmentTitle { get; set; }
            public bool Include { get; set; }
        }

        public class OutsideCoursePickList : PickList
        {
            /// <summary>
            /// The key may be a ParameterDictionary. An OutsideCourseID in it narrows the general
            /// Title-sorted search. When both OutsideSuperTermID and OutsideTermID are present and
            /// non-empty, the list instead holds courses of that super term that have no assessment
            /// in that term, and qm is not used at all.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> listItems = new List<PickListItem>();

                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");

                var tobe_OutsideCourseList = default(List<Full>);
                var include_assessments = true;

                ParameterDictionary pd = key as ParameterDictionary;
                if (pd != null)
                {
                    if (pd.ContainsKey("OutsideCourseID"))
                    {
                        var value = pd["OutsideCourseID"];
                        if (value != null)
                            qm.AddSearch("OutsideCourseID", value.ToString());
                    }
                }

                if (pd != null && pd.ContainsKey("OutsideSuperTermID") && pd.ContainsKey("OutsideTermID"))
                {
                    // Each value is read with "as string", so a value that is not a string becomes
                    // null, and new Guid then throws. A malformed string throws a FormatException.
                    var outside_super_term_id = new System.Guid(pd["OutsideSuperTermID"] as string);
                    var outside_term_id = new System.Guid(pd["OutsideTermID"] as string);

                    // If either ID is Guid.Empty, include_assessments stays true and the general
                    // search runs instead.
                    if (outside_super_term_id != System.Guid.Empty && outside_term_id != System.Guid.Empty)
                    {
                        var tobe_OutsideCourseCourseList = OutsideCourse.App.GetByOutsideSuperTermID(outside_super_term_id, null);
                        // The course IDs that already have an assessment in the term are loaded
                        // into memory, and the exclusion on the next line runs in memory rather
                        // than in SQL.
                        var assessments = OutsideAssessment.App.GetByOutsideTermID(outside_term_id, null).Select(x => x.OutsideCourseID).ToList();

                        tobe_OutsideCourseList = tobe_OutsideCourseCourseList.Where(x => !assessments.Contains(x.OutsideCourseID)).ToList();

                        include_assessments = false;
                    }
                }

                if (include_assessments)
                    tobe_OutsideCourseList = OutsideCourse.App.Search(qm).ToList();

                // An empty result becomes a single "None to display" item with a null value rather
                // than an empty list.
                if (tobe_OutsideCourseList == null || tobe_OutsideCourseList.Count == 0)
                    return new List<PickListItem>
                            {
                                new PickListItem("None to display", null)
                            };

                foreach (OutsideCourse tobe_OutsideCourse in tobe_OutsideCourseList)
                    listItems.Add(new PickListItem(Convert.ToString(tobe_OutsideCourse.Title), Convert.ToString(tobe_OutsideCourse.OutsideCourseID)));

                return listItems;
            }

            /// <summary>
            /// The type is fixed to OutsideCourse, and assignments to the setter are ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(OutsideCourse);
                }

                set
                {
                    // cannot set anything here
                }
            }

            /// <summary>
            /// OutsideCourseView is the view type reported as the finder for this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(OutsideCourseView);
                }
            }
        }
    }
}
