/*
 * Stores the link between a course and an assessment period, and provides the queries,
 * reconciliation, pre-delete checks, extended view and picklist built around that link. Attributes
 * on each property control storage, display and new-record defaults. App adds static queries on
 * top of the generic CRUD base, and its AdditionalSelections pulls joined columns into the
 * matching properties of Full. ReconcileByCourseIDAndAssessmentPeriodIDs keeps a course's joins,
 * and the per-registration joins under them, in line with a chosen list of periods.
 * CascadingDelete runs before a join is deleted and refuses when graded or filled-in student work
 * depends on it. Every query method opens its own data context through NewDataContext and disposes
 * it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using System.ComponentModel;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    [CourseJoinAssessmentPeriod.CascadingDelete]
    public partial class CourseJoinAssessmentPeriod : GalsanexPlatformObject<CourseJoinAssessmentPeriod, tw_CourseJoinAssessmentPeriod>, ITitleExpression<tw_CourseJoinAssessmentPeriod>
    {
        /// <summary>
        /// Static shortcut that looks up one join by its primary key through App.Get.
        /// </summary>
        public static CourseJoinAssessmentPeriod Get(System.Guid CourseJoinAssessmentPeriodID) { return App.Get(CourseJoinAssessmentPeriodID); }
        #region "Instance Properties"

        /// <summary>
        /// Primary key, set to a fresh Guid on new records and hidden and disabled in views.
        /// </summary>
        [DoNotEncode]
        [Disabled]
        [Galsanex.Common.Admin.Views.Hidden]
        [DataField]
        [Sortable]
        [NiceName("Course Join Assessment Period")]
        [PrimaryKey]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        public System.Guid CourseJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// Required link to the assessment period, picked from a drop-down. The foreign key names
        /// AssessmentPeriodTitle as the display column, and Full supplies that column.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Assessment Period")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(AssessmentPeriod.AssessmentPeriodPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(AssessmentPeriod), null, "AssessmentPeriodTitle", "Assessment Period")]
        public System.Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// Required link to the course, picked from CoursesInTermPickList with the finder turned
        /// off. Its display column is CourseTitle on Full.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Course")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(CoursesInTermPickList), Mode = PicklistMode.DropDown, DisableFinder = true)]
        [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
        public System.Guid CourseID { get; set; }

        /// <summary>
        /// New records default to true, but ReconcileByCourseIDAndAssessmentPeriodIDs sets it to
        /// false on the joins it creates.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Release To Parents")]
        [IsRequired]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool ReleaseToParents { get; set; }

        /// <summary>
        /// Set to the current UTC time on new records and shown with both date and time.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Disabled]
        [Sortable]
        [NiceName("Created")]
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.CurrentDatetimeUtc)]
        public System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled in views, so it is never entered by hand.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Disabled]
        [Sortable]
        [NiceName("Created By")]
        public System.Guid? CreatedBy { get; set; }

        /// <summary>
        /// Also set to the current UTC time on new records, so Created and Modified start out
        /// equal.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Disabled]
        [Sortable]
        [NiceName("Modified")]
        [IsRequired]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.CurrentDatetimeUtc)]
        public System.DateTime Modified { get; set; }

        [DoNotEncode]
        [DataField]
        [Disabled]
        [Sortable]
        [NiceName("Modified By")]
        public System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Defaults to false on new records.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Hide Narrative")]
        [IsRequired]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool HideNarrative { get; set; }

        /// <summary>
        /// Nullable: when it is left empty, nothing overrides the period's own weight, which
        /// AdditionalSelections exposes as AssessmentPeriodWeight.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Weight % For Grades Override (Leave blank if unsure!)", "NOTE: This is an override for the setting in the Assessment Period for the term (to find this, go to Students > Other > Terms and select a term, then click on Assessment Periods (tab) and select an Assessment Period). Use the override here ONLY if this course will use a different weight than the default set in the Assessment Period.<br /><br /><em>For example:</em><br /> Suppose your school offers Advanced Placement (AP) classes, which may be different than standard classes. Let's say all classes (AP and standard) span 3 Quarters during a school year. Standard classes are evaluated equally across all three quarters based on participation, attendance, homework, etc. Suppose AP classes are evaluated the same way for the first two quarters but the third quarter grade consists simply on a Final Exam. Perhaps your school may want to count the grades earned in the third quarter more or less than the other quarters for this reason. If so, you can adjust the weight for this course for the third quarter (by using the override here) to be higher or lower than the other two quarters. The weight % override here is designed for this kind of scenario.")]
        public Nullable<int> WeightPercentageOverride { get; set; }

        /// <summary>
        /// Nullable flag defaulting to false. An empty unknown label means a null value shows as
        /// blank.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Exclude From Weighting Override (Leave unchecked if unsure!)")]
        [BoolDisplay("Yes", "No", "")]
        [NewValue(false)]
        public Nullable<bool> ExcludeFromWeightingOverride { get; set; }

        #endregion

        /// <summary>
        /// Parameterless constructor. NewDataContext also uses it to reach GetDataContext.
        /// </summary>
        public CourseJoinAssessmentPeriod() : base() { }
        /// <summary>
        /// Wraps an existing row. Get(CourseID, AssessmentPeriodID) uses this to turn query results
        /// into objects.
        /// </summary>
        public CourseJoinAssessmentPeriod(tw_CourseJoinAssessmentPeriod obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours
        /// before LINQ to SQL gives up.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read builds a throwaway instance just to call GetDataContext, so every access
        /// returns a new context that the caller must dispose.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new CourseJoinAssessmentPeriod().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// The title is the assessment period type's title reached through the period, not a column
        /// of the join row itself.
        /// </summary>
        Expression<Func<tw_CourseJoinAssessmentPeriod, string>> ITitleExpression<tw_CourseJoinAssessmentPeriod>.GetTitleExpression(DataContext ctx)
        {
            return cja => cja.tw_AssessmentPeriod.tw_AssessmentPeriodType.Title;
        }

        public override int GetSystemClassId()
        {
            return 110;
        }

        #region "Class Methods"

        #endregion

        /// <summary>
        /// Evaluates to the plain class name, "CourseJoinAssessmentPeriod".
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return typeof(CourseJoinAssessmentPeriod).Name;
            }
        }

        #region "App Class"

        public partial class App : GalsanexCrudApplicationLogic<CourseJoinAssessmentPeriod, tw_CourseJoinAssessmentPeriod, Full, Guid, App>
        {
            #region "Applications Methods"

            /// <summary>
            /// Reuses the caller's modifier when given, so any filters, sorting or paging already
            /// on it still apply; an equality filter on AssessmentPeriodID is added before the base
            /// Search runs.
            /// </summary>
            public static PagedResult<Full> GetByAssessmentPeriodID(Guid AssessmentPeriodID, QueryModifier modifier = null)
            {
                // A null modifier is replaced so AddColumnFilter always has an object to act on. A
                // passed-in modifier is changed in place.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AssessmentPeriodID", typeof(Guid).ToString(), AssessmentPeriodID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Starts an unsaved record whose AssessmentPeriodID is seeded through the parameter
            /// dictionary given to the base New.
            /// </summary>
            public static CourseJoinAssessmentPeriod NewWithAssessmentPeriodID(Guid AssessmentPeriodID)
            {
                ParameterDictionary dic = new ParameterDictionary()
                    .AddTo("AssessmentPeriodID", AssessmentPeriodID);
                return New(dic);
            }

            /// <summary>
            /// Same pattern as GetByAssessmentPeriodID, filtering on CourseID.
            /// GetDefaultForUtcDate, GetFullForCourse and the reconciliation all go through this
            /// method.
            /// </summary>
            public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CourseID", typeof(Guid).ToString(), CourseID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Starts an unsaved record with only CourseID seeded.
            /// </summary>
            public static CourseJoinAssessmentPeriod NewWithCourseID(Guid CourseID)
            {
                ParameterDictionary dic = new ParameterDictionary()
                    .AddTo("CourseID", CourseID);
                return New(dic);
            }
    
        	/// <summary>
        	/// Each key matches a property on Full, and each expression reads that value through
        	/// the join row's associations, so search results come back with period, teacher,
        	/// program and term details filled in.
        	/// </summary>
        	public override Dictionary<string, Expression<Func<tw_CourseJoinAssessmentPeriod, object>>> AdditionalSelections(DataContext Context)
            {
                Dictionary<string, Expression<Func<tw_CourseJoinAssessmentPeriod, object>>> dic =  new Dictionary<string,Expression<Func<tw_CourseJoinAssessmentPeriod,object>>>();
                dic.Add("AssessmentPeriodTypeID", (x)=>x.tw_AssessmentPeriod.tw_AssessmentPeriodType.AssessmentPeriodTypeID);
				dic.Add("AssessmentPeriodTypeTitle", (x)=>x.tw_AssessmentPeriod.tw_AssessmentPeriodType.Title);
				dic.Add("AssessmentPeriodTypeAbbreviation", (x)=>x.tw_AssessmentPeriod.tw_AssessmentPeriodType.Abbreviation);
				// AssessmentPeriodTitle takes the period type's title, the same value as
				// AssessmentPeriodTypeTitle and the title expression.
				dic.Add("AssessmentPeriodTitle", (x)=>x.tw_AssessmentPeriod.tw_AssessmentPeriodType.Title);
				dic.Add("AssessmentPeriodID", (x)=>x.tw_AssessmentPeriod.AssessmentPeriodID);
				dic.Add("AssessmentPeriodDue", (x)=>x.tw_AssessmentPeriod.AssessmentDueDate);
				dic.Add("AssessmentPublicMessage", (x)=>x.tw_AssessmentPeriod.PublicMessage);
				dic.Add("AssessmentPeriodWeight", (x)=>x.tw_AssessmentPeriod.WeightPercentage);				
				dic.Add("AssessmentPeriodExcludeFromWeighting", (x)=>x.tw_AssessmentPeriod.ExcludeFromWeighting);				
				// Builds the teacher name from the first course teacher flagged Default, as first
				// name, a space, then last name.
				dic.Add("TeacherTitle", (x) => x.tw_Course.tw_CourseJoinTeachers.Where(cjt => cjt.Default).FirstOrDefault().tw_Teacher.tw_Person.Firstname + " " + x.tw_Course.tw_CourseJoinTeachers.Where(cjt => cjt.Default).FirstOrDefault().tw_Teacher.tw_Person.Lastname);
                dic.Add("TeacherID", (x) => x.tw_Course.tw_CourseJoinTeachers.Where(cjt => cjt.Default).FirstOrDefault().tw_Teacher.TeacherID);
                // Picks the program with the lowest Order among those the course belongs to.
                dic.Add("ProgramID", (x) => x.tw_Course.tw_ProgramJoinCourses.OrderBy(pjc => pjc.tw_Program.Order).FirstOrDefault().tw_Program.ProgramID);
                dic.Add("ProgramGroupID", (x) => x.tw_Course.tw_ProgramGroup.ProgramGroupID);
                dic.Add("DepartmentID", (x) => x.tw_Course.DepartmentID);
		        dic.Add("TermID", (x) => x.tw_Course.TermID);

                return dic;
            }

            /// <summary>
            /// Keeps the term's courses as an unexecuted query, so the course filter and the period
            /// filter run as one database query. ToList runs before the context is disposed.
            /// </summary>
            public static List<Full> GetInTermWithAssessmentPeriod(Guid TermID, Guid AssessmentPeriodID)
            {
                using (PlatformDataContext Context = NewDataContext)
                {
                    var courses = Context.tw_Courses.Where(x => x.TermID == TermID);
                    return search_query(Context, null).Where(x => x.AssessmentPeriodID == AssessmentPeriodID).Where(x => courses.Any(c => c.CourseID == x.CourseID)).ToList();
                }
            }

            /// <summary>
            /// Looks up the join by its course and period pair and returns the first match, or null
            /// when the pair is not linked.
            /// </summary>
            public static CourseJoinAssessmentPeriod Get(Guid CourseID, Guid AssessmentPeriodID)
            {
                using (PlatformDataContext Context = NewDataContext)
                {
                    return Context.tw_CourseJoinAssessmentPeriods.Where(x => x.CourseID == CourseID && x.AssessmentPeriodID == AssessmentPeriodID).Select(x => new CourseJoinAssessmentPeriod(x)).FirstOrDefault();
                }
            }

            /// <summary>
            /// Picks the join whose period is due next after UtcDate. Example: due dates of Jan 10
            /// and Mar 10 with UtcDate Feb 1 return the Mar 10 join. With UtcDate Apr 1, no due
            /// date is later, so the last item after sorting is returned. LINQ to Objects sorts
            /// null dates first, so that is the latest dated period. A course with no joins returns
            /// null.
            /// </summary>
            public static CourseJoinAssessmentPeriod GetDefaultForUtcDate(Guid CourseID, DateTime UtcDate)
            {
                List<Full> cjaps = GetByCourseID(CourseID, null).PagedData;
                if (cjaps != null && cjaps.Count > 0)
                {
                    var ordered = cjaps.OrderBy(x => x.AssessmentPeriodDue);
                    // Periods without a due date are skipped when looking for the next one, but
                    // they can still be returned by the fallback when every period lacks a date.
                    Full cjap = ordered.Where(x => x.AssessmentPeriodDue.HasValue).Where(x => x.AssessmentPeriodDue > UtcDate).FirstOrDefault();
                    if (cjap != null) return cjap;
                    return ordered.LastOrDefault();
                }
                return null;
            }

            /// <summary>
            /// Treats a save for a primary key that does not exist as a no-op success when the same
            /// course and period pair is already linked, so repeating a save does not create a
            /// second join for the pair. All other cases go to the base Update.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The base type is written out in full so the call reaches the base's single-key
                // Get and does not resolve to this class's own methods.
                CourseJoinAssessmentPeriod cjap = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<CourseJoinAssessmentPeriod,tw_CourseJoinAssessmentPeriod,CourseJoinAssessmentPeriod.Full,System.Guid,CourseJoinAssessmentPeriod.App>.Get(PrimaryKeyID);
                if (cjap == null)
                {
                    // Both ids must be present in Changes to check for duplicates. If either is
                    // missing, the save falls through to the base Update.
                    Nullable<Guid> AssessmentPeriodID = Changes.GetValueOr<Guid?>("AssessmentPeriodID", null);
                    Nullable<Guid> CourseID = Changes.GetValueOr<Guid?>("CourseID", null);
                    if (AssessmentPeriodID.HasValue && CourseID.HasValue)
                    {
                        CourseJoinAssessmentPeriod test = Get(CourseID.Value, AssessmentPeriodID.Value);
                        if (test != null) return ValidationResultCollection.Success;
                    }
                }
                // Written out in full because an unqualified Update with these arguments would
                // call this method again.
                return GalsanexCrudApplicationLogic<CourseJoinAssessmentPeriod, tw_CourseJoinAssessmentPeriod, CourseJoinAssessmentPeriod.Full, Guid, CourseJoinAssessmentPeriod.App>.Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Confirmed works as three states. When it is null and the course has no term, only a
            /// confirmation prompt is returned and nothing changes. False changes nothing. True, or
            /// null on a course that has a term, reconciles the course's joins against
            /// AssessmentPeriodIDs. Results from each delete and save are added to the returned
            /// collection.
            /// </summary>
            public static ValidationResultCollection ReconcileByCourseIDAndAssessmentPeriodIDs(Guid CourseID, List<Guid> AssessmentPeriodIDs, bool? Confirmed = null)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                Course course = Course.App.Get(CourseID);
                // An unknown course throws instead of returning a validation result.
                if (course == null) throw new Exception("An valid CourseID was not provided! Please contact technical support.");
                if (!Confirmed.HasValue && !course.TermID.HasValue)
                {
                    vrc += new ValidationResult()
                    {
                        Message = String.Format("The Course ({0}) has not been assigned to a Term yet. While not required, it is recommended to add a Term before you add Assessment Periods. Are you sure you still want to add Assessment Periods now anyway?", course.Title),
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation                        
                    };
                }
                else if (Confirmed != false && (Confirmed == true || course.TermID.HasValue))
                {
                    // A null list skips the whole reconciliation, and then the method returns
                    // success.
                    List<Guid> pkids = AssessmentPeriodIDs;
                    // These snapshots are taken before any change, so has_rec below compares
                    // against the joins the course had on entry.
                    List<CourseJoinAssessmentPeriod.Full> existing_cjap = GetByCourseID(CourseID, null).ToList();
                    List<RegistrationJoinAssessmentPeriod> regjap = RegistrationJoinAssessmentPeriod.App.GetByCourseIDAndNotEmpty(CourseID);
                    if (pkids != null)
                    {
                        foreach (CourseJoinAssessmentPeriod.Full cjap in existing_cjap)
                        {
                            // A join is removed only when its period is missing from the new list
                            // and no non-empty registration join exists for that period in this
                            // course. Periods that still hold student data are kept even when they
                            // are left out of the list.
                            if (pkids.Contains(cjap.AssessmentPeriodID) == false && regjap.Any(x => x.AssessmentPeriodID == cjap.AssessmentPeriodID) == false)
                            {
                                // The course's registration joins for the period are fetched
                                // before the course join is deleted, then deleted after it.
                                List<RegistrationJoinAssessmentPeriod.Full> del_reg_joins = RegistrationJoinAssessmentPeriod.App.GetByAssessmentPeriodID(cjap.AssessmentPeriodID, null).Where(x => x.CourseID == CourseID).ToList();

                                vrc += GalsanexCrudApplicationLogic<CourseJoinAssessmentPeriod, tw_CourseJoinAssessmentPeriod, CourseJoinAssessmentPeriod.Full, Guid, CourseJoinAssessmentPeriod.App>.Delete(cjap, true);
                                foreach (RegistrationJoinAssessmentPeriod.Full rjap in del_reg_joins)
                                    vrc += GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Delete(rjap, true);
                            }
                        }
                        foreach (var id in pkids)
                        {
                            bool has_rec = existing_cjap == null ? false : existing_cjap.Any(x => x.AssessmentPeriodID == id) == true;
                            if (has_rec == false)
                            {
                                // Missing joins are created with ReleaseToParents turned off,
                                // which overrides the property's default of true.
                                CourseJoinAssessmentPeriod cjap = NewWithAssessmentPeriodID(id);
                                cjap.CourseID = CourseID;
                                cjap.ReleaseToParents = false;

                                vrc += GalsanexCrudApplicationLogic<CourseJoinAssessmentPeriod, tw_CourseJoinAssessmentPeriod, CourseJoinAssessmentPeriod.Full, Guid, CourseJoinAssessmentPeriod.App>.Update(cjap);
                            }

                            // Runs for every listed period, including ones that already had a
                            // join, so registrations added to the course since then also get a
                            // join for that period.
                            PagedResult<Registration.Full> regs = Registration.App.GetByCourseID(CourseID, null);
                            if (regs != null && regs.Count > 0)
                            {
                                foreach (Registration.Full reg in regs)
                                {
                                    // A registration join is created only when none exists for
                                    // this registration and period, so repeated reconciliations do
                                    // not duplicate them.
                                    RegistrationJoinAssessmentPeriod.Full rjap = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(reg.RegistrationID, id);
                                    if (rjap == null)
                                    {
                                        RegistrationJoinAssessmentPeriod new_rjap = RegistrationJoinAssessmentPeriod.App.NewWithAssessmentPeriodID(id);
                                        new_rjap.RegistrationID = reg.RegistrationID;
                                        vrc += GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Update(new_rjap);
                                    }
                                }
                            }
                        }
                    }
                }

                return vrc;
            }

            /// <summary>
            /// The course as a one-item list, with its assessment periods in AssessmentPeriods by
            /// due date (latest first when Reverse).
            /// </summary>
            public static List<Course.Full> GetFinalCourseAssessments(Guid CourseID, bool Reverse)
            {
                // A missing course yields an empty list rather than null.
                var course = Course.App.GetFull(CourseID);
                if (course == null) return new List<Course.Full>();
                using (var ctx = NewDataContext)
                {
                    // The period ids stay an unexecuted subquery, so the Contains filter and the
                    // due-date sort both run in the database.
                    var periodIDs = ctx.tw_CourseJoinAssessmentPeriods.Where(c => c.CourseID == CourseID).Select(c => c.AssessmentPeriodID);
                    var periods = AssessmentPeriod.App.search_query(ctx).Where(p => periodIDs.Contains(p.AssessmentPeriodID)).OrderBy(p => p.AssessmentDueDate).ToList();
                    // The list is reversed in memory after the ascending sort, which puts the
                    // latest due date first.
                    if (Reverse) periods.Reverse();
                    course.AssessmentPeriods = periods;
                }
                return new List<Course.Full> { course };
            }

            /// <summary>
            /// Shorthand for GetFinalCourseAssessments with Reverse set to true.
            /// </summary>
            public static List<Course.Full> GetFinalCourseAssessmentsReverseOrder(Guid CourseID)
            {
                return GetFinalCourseAssessments(CourseID, true);
            }
            #endregion

            /// <summary>
            /// The course/assessment-period joins of the term's courses (of the program, when one
            /// is given) for the assessment period that the document template is not yet attached
            /// to: the rows offered for attaching it, by course title.
            /// </summary>
            public static List<Full> GetWithoutDocumentTemplate(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid DocumentTemplateID, QueryModifier modifier = null)
            {
                // All three id sets stay as queries on the same context, so the final filter runs
                // as one database query.
                using (var ctx = NewDataContext)
                {
                    var courseIDs = ctx.tw_Courses.Where(c => c.TermID == TermID).Select(c => c.CourseID);
                    if (ProgramID.HasValue)
                        courseIDs = courseIDs.Where(id => ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == id && pjc.ProgramID == ProgramID.Value));
                    // Document template joins point at a join row through ParentID, which is why
                    // these values are compared with CourseJoinAssessmentPeriodID.
                    var attached = ctx.tw_DocumentTemplateJoins.Where(dtj => dtj.DocumentTemplateID == DocumentTemplateID).Select(dtj => dtj.ParentID);

                    // The sort by CourseTitle runs in memory after ToList, so it replaces any
                    // order set on the modifier.
                    var list = search_query(ctx, modifier)
                        .Where(x => x.AssessmentPeriodID == AssessmentPeriodID && courseIDs.Contains(x.CourseID) && !attached.Contains(x.CourseJoinAssessmentPeriodID))
                        .ToList().OrderBy(x => x.CourseTitle).ToList();
                    // TermID and ProgramID are overwritten with the arguments. ProgramID therefore
                    // becomes null when no program was given, replacing the value chosen by
                    // AdditionalSelections.
                    foreach (var x in list)
                    {
                        x.TermID = TermID;
                        x.ProgramID = ProgramID;
                    }
                    return list;
                }
            }

            /// <summary>
            /// The course's assessment periods.
            /// </summary>
            public static List<Full> GetFullForCourse(Guid CourseID) { return GetByCourseID(CourseID).PagedData; }
        }

        #endregion

        #region "System Filters Class"

        /// <summary>
        /// Contains no members; the constructor does nothing.
        /// </summary>
        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        #endregion

        #region "Cascading Delete"

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a join is deleted. Objects of any other type pass with success. Without
            /// Confirmed, it returns a confirmation message counting the students affected. With
            /// Confirmed, it deletes those students' empty narratives and matrix answers and their
            /// registration joins for the course and period, unless some student has real work
            /// recorded.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                CourseJoinAssessmentPeriod typed = to_delete as CourseJoinAssessmentPeriod;
                if (typed != null)
                {
                    // The transaction scope is completed only when vrc succeeds. On every early
                    // return and failure it is disposed without Complete, so work enlisted in it
                    // is rolled back, including deletions made earlier in the loop.
                    using (TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                    {
                        String conf_msg = "";
                        AssessmentPeriod.Full ap = AssessmentPeriod.App.GetFull(typed.AssessmentPeriodID);
                        AssessmentPeriodType apt = AssessmentPeriodType.App.GetByAssessmentPeriodID(ap.AssessmentPeriodID);
                        Course course = Course.App.Get(typed.CourseID);

                        // Any assessment recorded against this join blocks the delete with an
                        // error, and no other checks run.
                        List<Assessment.Full> assessments = Assessment.App.GetByCourseJoinAssessmentPeriodID(typed.CourseJoinAssessmentPeriodID, null);
                        if (assessments != null && assessments.Count > 0)
                        {
                            vrc.AddResult("Assessments", String.Format("{0} cannot be removed from {1} because it already has assessments associated with it (i.e., some students have already been graded) for {1}.", course.Title, ap.AssessmentPeriodTypeTitle));
                        }
                        else
                        {                            
                            // Only registration joins that belong to both this period and this
                            // course are in scope.
                            List<RegistrationJoinAssessmentPeriod.Full> rjaps = RegistrationJoinAssessmentPeriod.App.GetByAssessmentPeriodID(typed.AssessmentPeriodID, null).Where(x => x.CourseID == typed.CourseID).ToList();
                            if (Confirmed)
                            {
                                string narratives = "";
                                string em_items = "";
                                string gradebook_items = "";
                                List<EvaluationMatrix> matrices = new List<EvaluationMatrix>();
                                bool no_issues = true;

                                foreach (RegistrationJoinAssessmentPeriod.Full rjap in rjaps)
                                {
                                    string studentname = Student.App.GetStudentForRegistration(rjap.RegistrationID).SearchName;
                                    // Stops as soon as an earlier delete in the loop has added an
                                    // exception, warning or fatal result, returning without
                                    // Complete.
                                    if (vrc.ExceptionsWarningsAndFatals.Count > 0) return vrc;
                                    
                                    PagedResult<AssessmentNarrative.Full> narrs = AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID(rjap.RegistrationJoinAssessmentPeriodID, null);
                                    PagedResult<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full> exist_em_ans = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByRegistrationJoinAssessmentPeriodID(rjap.RegistrationJoinAssessmentPeriodID, null);
                                    List<RegistrationJoinGradebookEntry> gbjs = RegistrationJoinGradebookEntry.App.GetByRegistrationIDAndNotEmpty(rjap.RegistrationID);

                                    if (narrs != null && narrs.Count > 0) 
                                    {
                                        foreach (AssessmentNarrative.Full ani in narrs)
                                        {
                                            // Narratives with text are listed as a blocking issue.
                                            // Empty ones are deleted along the way.
                                            if (string.IsNullOrEmpty(ani.NarrativeText) == false)
                                            {
                                                narratives += String.Format("<br /><strong>{0}</strong>", studentname);
                                                no_issues = false;
                                            }
                                            else vrc += GalsanexCrudApplicationLogic<AssessmentNarrative, tw_AssessmentNarrative, AssessmentNarrative.Full, Guid, AssessmentNarrative.App>.Delete(ani, true);
                                        }
                                    }
                                    // Gradebook joins are read for the whole registration, not
                                    // only for this period, so any completed gradebook entry on it
                                    // blocks the delete.
                                    if (gbjs != null && gbjs.Count > 0) 
                                    {
                                        foreach (var gbj in gbjs)
                                        {
                                            Registration reg = GalsanexCrudApplicationLogic<Registration, tw_Registration, Registration.Full, Guid, Registration.App>.Get(gbj.RegistrationID);
                                            string studentname2 = Student.App.GetStudentForRegistration(reg.RegistrationID).SearchName;
                                            var crse = GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App>.Get(reg.CourseID);
                                            gradebook_items += String.Format("<br />{0}: {1}", studentname2, crse.Title);
                                            no_issues = false;
                                        }
                                    }
                                    if (exist_em_ans != null && exist_em_ans.Count > 0)
                                    {
                                        // Each student with matrix answers gets their own list in
                                        // em_items. That text is only added to the message when at
                                        // least one matrix was recorded.
                                        em_items += String.Format("<br /><strong>{0}</strong><ul>", studentname);
                                        foreach (EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full emjrjap in exist_em_ans)
                                        {
                                            // An answer counts as filled in when it has a scale
                                            // item or a non-empty description. Other answers are
                                            // deleted.
                                            if (emjrjap.EvaluationMatrixScaleItemID.HasValue || String.IsNullOrEmpty(emjrjap.Description) == false)
                                            {
                                                EvaluationMatrixItem emi = GalsanexCrudApplicationLogic<EvaluationMatrixItem, tw_EvaluationMatrixItem, EvaluationMatrixItem.Full, Guid, EvaluationMatrixItem.App>.Get(emjrjap.EvaluationMatrixItemID);
                                                EvaluationMatrix em = GalsanexCrudApplicationLogic<EvaluationMatrix, tw_EvaluationMatrix, EvaluationMatrix.Full, Guid, EvaluationMatrix.App>.Get(emi.EvaluationMatrixID);
                                                // A matrix is appended to the message only when
                                                // Contains does not already find it in matrices.
                                                if (matrices.Contains(em) == false)
                                                {
                                                    matrices.Add(em);
                                                    em_items +=  String.Format("<li>{0}</li>", em.Title);
                                                }

                                                no_issues = false;                                                
                                            }
                                            else vrc += GalsanexCrudApplicationLogic<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full, Guid, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App>.Delete(emjrjap, true);                                            
                                        }
                                        em_items += "</ul>";
                                    }
                                    
                                }
                                // Any student issue gives one exception result listing every
                                // problem found, and the registration joins are kept.
                                if (no_issues == false)
                                {
                                    string msg = string.Format("Cannot delete the '{0}' Assessment Period because of the following issues:", apt.Title);
                                    if (string.IsNullOrEmpty(narratives) == false) msg += String.Format("<br /><br />These students have narratives filled out: {0}", narratives);
                                    if (string.IsNullOrEmpty(gradebook_items) == false) msg += String.Format("<br /><br />These students have gradebook assignments completed: {0}", gradebook_items);
                                    if (matrices != null && matrices.Count > 0) msg += String.Format("<br /><br />These students have matrixes filled out: {0}", em_items);
                                    vrc += ValidationResult.Exception(msg);
                                    return vrc;
                                }
                                // Reached only when nothing blocks the delete, so the registration
                                // joins are removed inside the same scope.
                                foreach (RegistrationJoinAssessmentPeriod.Full rjap in rjaps)
                                {
                                    vrc += GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Delete(rjap, true);
                                }
                            }
                            else
                            {
                                // Example: 12 matching registration joins produce a line saying
                                // that 12 students will no longer receive an assessment for the
                                // course and period type. With zero joins, no confirmation is
                                // requested.
                                if (rjaps.Count > 0) conf_msg += String.Format("<b>{0}</b> students will no longer receive an assessment in {1} for {2}.<br/>", rjaps.Count, course.Title, ap.AssessmentPeriodTypeTitle);
                            }

                            // The confirmation is added only when no error occurred, so errors
                            // take precedence over the prompt.
                            if (!String.IsNullOrEmpty(conf_msg) && vrc.WasSuccessful)
                                vrc.AddResult(new ValidationResult()
                                {
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                                    Message = ("Are you sure you want to delete this record?<br/><br/>" + conf_msg)
                                });
                        }

                        if (vrc.WasSuccessful)
                        {
                            ts.Complete();
                        }
                        return vrc;
                    }
                }
                return vrc;
            }
        }
        #endregion

        #region "Full Class"

        /// <summary>
        /// Extended view of the join used in search results. The XmlType attribute gives it its own
        /// name when serialized as XML.
        /// </summary>
        [XmlType("CourseJoinAssessmentPeriodFull", Namespace = "https://www.jalmevo.com/schemas/CourseJoinAssessmentPeriodFull")]
        public class Full : CourseJoinAssessmentPeriod, IExtend<CourseJoinAssessmentPeriod, Full>
        {
            public Full() { }
            /// <summary>
            /// Hands obj to ApplicationCommon.Apply to populate this instance.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Hands the args array to ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Filled through the AssessmentPeriodTitle selection with the period type's title. The
            /// AssessmentPeriodID foreign key uses it as its display column.
            /// </summary>
            [DataField]
            [NiceName("Assessment Period")]
            public String AssessmentPeriodTitle { get; set; }

            /// <summary>
            /// Display column named by the CourseID foreign key. GetWithoutDocumentTemplate sorts
            /// on it.
            /// </summary>
            [DataField]
            [NiceName("Course")]
            public String CourseTitle { get; set; }

			/// <summary>
			/// Filled from the period's due date. GetDefaultForUtcDate orders on it.
			/// </summary>
			public DateTime? AssessmentPeriodDue { get; set;}			
			/// <summary>
			/// Among these extra properties, TermTitle, SuperTermTitle, SuperTermID,
			/// QuickAssessments, ProgramTitle and CourseIDForLinkingMasterCourseMembers are not set
			/// anywhere in this class.
			/// </summary>
			public String TermTitle { get; set;}
			/// <summary>
			/// Set by AdditionalSelections from the course, and overwritten by
			/// GetWithoutDocumentTemplate.
			/// </summary>
			public Guid? TermID { get; set;}
			public String SuperTermTitle { get; set;}
			public Guid? SuperTermID { get; set;}
			public Guid AssessmentPeriodTypeID { get; set;}
			public string AssessmentPeriodTypeTitle { get; set;}
			public string AssessmentPeriodTypeAbbreviation { get; set;}
			public string AssessmentPublicMessage { get; set;}
			/// <summary>
			/// The period's own weight. WeightPercentageOverride on the base record holds the
			/// per-course override, if any.
			/// </summary>
			public int AssessmentPeriodWeight { get; set;}
			public bool AssessmentPeriodExcludeFromWeighting { get; set;}
			public string TeacherTitle { get; set; }
            public Guid? TeacherID { get; set; }
            public List<RegistrationJoinAssessmentPeriod.Full> QuickAssessments { get; set; }
            public String ProgramTitle { get; set; }
            /// <summary>
            /// Set by AdditionalSelections to the first program by Order, or replaced by the
            /// argument in GetWithoutDocumentTemplate.
            /// </summary>
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? DepartmentID { get; set; }
            public Guid? CourseIDForLinkingMasterCourseMembers { get; set; }
        }
        #endregion

        #region PickList

        /// <summary>
        /// Picklist of joins, using each primary key as both label and value.
        /// </summary>
        public class CourseJoinAssessmentPeriodPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// An optional CourseJoinAssessmentPeriodID in the key narrows the search. Any other
            /// key, or none, lists joins sorted by id.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                
                QueryModifier mod = QueryModifier.EnsureDefaultSorting(null, "CourseJoinAssessmentPeriodID");
                PagedResult<CourseJoinAssessmentPeriod.Full> result = null;
                bool ok = true;

                // A key that is not a ParameterDictionary is treated as empty.
                ParameterDictionary p = key as ParameterDictionary ?? new ParameterDictionary();

                if (p != null && p.ContainsKey("CourseJoinAssessmentPeriodID"))
                {
                    object o = p["CourseJoinAssessmentPeriodID"];
                    // A null value under the key is ignored, leaving the search unfiltered.
                    if (o != null) mod.AddSearch("CourseJoinAssessmentPeriodID", o.ToString());
                }

                if (ok && result == null) result = GalsanexCrudApplicationLogicBase<CourseJoinAssessmentPeriod, tw_CourseJoinAssessmentPeriod, CourseJoinAssessmentPeriod.Full, CourseJoinAssessmentPeriod.App>.Search(mod);

                // No results give a single "None to display" item with a null value instead of an
                // empty list.
                if (result == null || result.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (CourseJoinAssessmentPeriod.Full item in result) items.Add(new PickListItem(Convert.ToString(item.CourseJoinAssessmentPeriodID), Convert.ToString(item.CourseJoinAssessmentPeriodID)));
                    return items;
                }
            }

            /// <summary>
            /// The getter always returns this class. The setter discards whatever is assigned.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(CourseJoinAssessmentPeriod);
                }
                set
                {
                }
            }

            /// <summary>
            /// Points the finder at the view type for this class.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Views.CourseJoinAssessmentPeriodView);
                }
            }
        }
        #endregion
    }
}
