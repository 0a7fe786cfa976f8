/*
 * Builds a form that averages grades already entered for several source assessment periods and
 * writes the weighted result into a single destination assessment period, for the selected courses
 * of one term and program. The Main state fills in default values. The ASSESSMENTPERIODS and
 * COURSES states supply checkbox lists. MainForm shows those lists as subviews of this same view,
 * and the subviews reload whenever the academic year, term or program changes. The MakeMagicHappen
 * action reads the checked items back from the subview data. It creates any missing destination
 * rows, averages percentages and letter-grade percentages using period or course weights, and
 * saves each result as a percentage or a letter grade. It returns an HTML summary of what was
 * done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each DataField property is a form value. Each StateConfiguration supplies data for a
    /// LayoutCommand. Each LayoutConfiguration is the form for one of those commands.
    /// </summary>
    public class AssessmentAveragingUtilityView : ViewConfiguration
    {

        /// <summary>
        /// Academic year. Its value is the key that the term and program pick lists below name as
        /// their DynamicPropertyName.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Academic Year")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Alter, DisableFinder = true)]
        public Guid? SuperTermID { get; set; }

        /// <summary>
        /// Term in which to average. MakeMagicHappen needs it, together with ProgramID, to expand
        /// the All Courses entry.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Term")]
        [PicklistField(PicklistName = typeof(TermsInSuperTermPickList), Mode = PicklistMode.Alter, DisableFinder = true, DynamicPropertyName = "SuperTermID")]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Program whose courses are listed. The Courses state uses it with TermID to fetch the
        /// courses.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Program")]
        [PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.Alter, DisableFinder = true, DynamicPropertyName = "SuperTermID")]
        public Guid? ProgramID { get; set; }

        /// <summary>
        /// Filled by the Courses state and shown as checkboxes in CoursesForm. Titles carry the
        /// term name in brackets, and there may be an extra All Courses entry at the top.
        /// </summary>
        [DataField]
        [NiceName("Courses")]
        public List<Course.Full> PossibleCourses { get; set; }

        /// <summary>
        /// Not set or read by any method here.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CourseTitle { get; set; }

        /// <summary>
        /// True when at least one course in the term and program has no TermID. CoursesForm uses it
        /// to switch between the warning and the checkbox group.
        /// </summary>
        [DataField]
        public bool HasCoursesWithoutTerms { get; set; }

        /// <summary>
        /// Titles of the courses that have no term, each followed by a space, as built in the
        /// Courses state. CoursesForm shows them inside its red warning.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CoursesWithoutTerms { get; set; }

        /// <summary>
        /// Value of the course checkbox group. MakeMagicHappen reads it from CoursesInfo as a JSON
        /// object whose keys are course GUID strings. The values are ignored.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CoursesSelections { get; set; }

        /// <summary>
        /// Source periods listed by the AssessmentPeriods state, each labelled through
        /// AssessmentPeriodTypeTitle.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("FROM: Assessment Periods")]
        public List<AssessmentPeriod.Full> PossibleAssessmentPeriods { get; set; }

        [DataField]
        [DoNotEncode]
        public string AssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Set by the AssessmentPeriods state. It selects which parts of AssessmentPeriodsForm are
        /// visible.
        /// </summary>
        [DataField]
        public bool HasAssessmentPeriods { get; set; }

        /// <summary>
        /// Value of the source-period checkbox group, read by MakeMagicHappen the same way as
        /// CoursesSelections. At least two keys are needed.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string AssessmentPeriodsSelections { get; set; }

        /// <summary>
        /// Destination period whose empty grade rows receive the averages. Its pick list is keyed
        /// to TermID.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("<h4>TO: Destination Assessment Period</h4>Averages will be added to this assessment period.")]
        [PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.Alter, DisableFinder = true, DynamicPropertyName = "TermID")]
        public Guid? AssessmentPeriodID { get; set; }

        /// <summary>
        /// Output mode. MakeMagicHappen acts on "DefaultAssessmentTypeFromCourse",
        /// "ForceAveragetoPercentage" and "ForceAveragetoLetterGrade". Any other value calculates
        /// an average but saves nothing.
        /// </summary>
        [IsRequired]
        [NiceName("Assessment Type for New Average")]
        [DataField]
        [DoNotEncode]
        [AssessmentEntryTypeWithDefaultChoicePickList]
        public string AssessmentEntryType { get; set; }

        [DataField]
        public bool OverrideExistingAssessments { get; set; }

        /// <summary>
        /// Opening state. It returns one row of starting values: the current academic year and the
        /// per-course default output mode.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return new List<object>() {
                            new { SuperTermID = CurrentSuperTerm.GetOtherOrValue(), AssessmentEntryType = "DefaultAssessmentTypeFromCourse" }
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Lists the programs of the chosen academic year for ProgramsForm. It returns null when no
        /// year is given or the year has no programs.
        /// </summary>
        public StateConfiguration Programs
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "PROGRAMS",
                    LayoutCommand = "PROGRAMSFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var superTermID = p.GetValueOr<Guid?>("SuperTermID");

                        if (superTermID.HasValue)
                        {
                            var any_programs = Program.App.GetBySuperTermID(superTermID.Value);

                            if (any_programs != null && any_programs.Count > 0)
                            {
                                // Sorts by Order before removing duplicates, so when the same
                                // program appears more than once, the copy with the lowest Order
                                // is the one kept.
                                var prog = any_programs.OrderBy(x => x.Order).Select(x => new Program.Full(x) { Title = $"{x.Title}" }).ToList();

                                var fil_prog = new List<Program.Full>();

                                foreach (var item in prog)
                                {
                                    // Adds a program only if no program with the same ProgramID is
                                    // already in fil_prog. For example, entries with IDs A, B, A
                                    // in Order sequence become A, B.
                                    if (!(fil_prog.Where(x => x.ProgramID == item.ProgramID).Count() > 0))
                                        fil_prog.Add(item);
                                }

                                return new { PossiblePrograms = fil_prog };
                            }
                        }

                        return null;
                    })
                };
            }
        }

        /// <summary>
        /// Lists the courses of the chosen term and program for the COURSES subview. It returns
        /// null when either ID is missing or no course matches.
        /// </summary>
        public StateConfiguration Courses
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "COURSES",
                    LayoutCommand = "COURSESFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var term_id = p.GetValueOr<Guid?>("TermID");
                        var program_id = p.GetValueOr<Guid?>("ProgramID");

                        if (term_id.HasValue && program_id.HasValue)
                        {
                            // Only the PagedData page of the result is used here.
                            var any_courses = Course.App.GetByTermIDAndProgramID(term_id.Value, program_id.Value).PagedData;

                            if (any_courses != null && any_courses.Count > 0)
                            {
                                // Sorts courses alphabetically. It works on Full copies so that
                                // changing their titles below does not touch the fetched records.
                                var courses = any_courses.OrderBy(x => x.Title).Select(x => new Course.Full(x) { Title = $"{x.Title}" }).ToList();

                                // Every term is loaded once and used as an in-memory lookup for
                                // course term titles.
                                var possible_terms = Term.App.Search(null).PagedData;

                                var cid_found = "";

                                var course_things = false;
                                foreach (var po in courses)
                                {
                                    // A course without a term is not renamed. Its title is added
                                    // to the warning text and the flag is raised.
                                    if (po.TermID == null)
                                    {
                                        cid_found += $"{po.Title} ";
                                        course_things = true;
                                    }
                                    else
                                    {
                                        // Adds the term title in brackets. For example, course
                                        // "Biology" in term "Fall" is listed as "Biology (Fall)".
                                        var tid = possible_terms.Where(x => x.TermID == po.TermID).FirstOrDefault();

                                        po.Title += $" ({tid.Title})";
                                    }
                                }

                                // The All Courses entry is added only when every listed course has
                                // a term. Its fixed GUID is the value that MakeMagicHappen looks
                                // for and replaces with the real course IDs.
                                if(!course_things)
                                {
                                    courses.InsertAt(0, new Course.Full()
                                    {
                                        Title = "<span style='color: green; font-weight: bold; '>All Courses (same as checking all boxes)</span>",
                                        CourseNumber = "AllCourses",
                                        CourseID = new Guid("854B9382-0F9F-4667-B63B-3269E547B733")
                                    });
                                }

                                // When HasCoursesWithoutTerms is true, CoursesForm shows the
                                // warning with the collected titles and hides the checkbox group.
                                return new { PossibleCourses = courses, HasCoursesWithoutTerms = course_things, CoursesWithoutTerms = cid_found };
                            }
                        }

                        return null;
                    })
                };
            }
        }

        /// <summary>
        /// Lists the source assessment periods for the chosen term, ordered by due date. When there
        /// is no term or no period, it still returns a row with HasAssessmentPeriods false, so the
        /// form can show its prompt.
        /// </summary>
        public StateConfiguration AssessmentPeriods
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ASSESSMENTPERIODS",
                    LayoutCommand = "ASSESSMENTPERIODSFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var term_id = p.GetValueOr<Guid?>("TermID");

                        if (term_id.HasValue)
                        {
                            // Periods, period types and all terms are fetched before the emptiness
                            // check, so they are fetched even when no period matches.
                            var assessment_periods = AssessmentPeriod.App.GetByTermID(term_id.Value).PagedData;
                            var assessment_period_types = AssessmentPeriodType.App.Search(null).PagedData;
                            var terms = Term.App.Search(null).PagedData;

                            if (assessment_periods != null && assessment_periods.Count > 0)
                            {
                                // The format puts argument 3 (the term title) before the bracket.
                                // A period of type "Midterm" in term "Fall" that is final becomes
                                // "Midterm - Fall (<short due date> - Final)". A non-final period
                                // has nothing after the date.
                                var ap = assessment_periods.OrderBy(x => x.AssessmentDueDate).Select(x => new AssessmentPeriod.Full(x)
                                {
                                    AssessmentPeriodTypeTitle = string.Format("{0} - {3} ({1}{2})",
                  assessment_period_types.Where(y => y.AssessmentPeriodTypeID == x.AssessmentPeriodTypeID).Select(y => y.Title).FirstOrDefault(),
                   x.AssessmentDueDate.ToShortDateString(),
                   (x.IsFinal ? " - Final" : ""),
                  terms.Where(y => y.TermID == x.TermID).FirstOrDefault().Title)
                                }).ToList();

                                // The list here is never empty, so HasAssessmentPeriods is true on
                                // this path.
                                return new { PossibleAssessmentPeriods = ap, HasAssessmentPeriods = ap != null && ap.Count > 0 };
                            }
                        }

                        return new { HasAssessmentPeriods = false };
                    })
                };
            }
        }

        /// <summary>
        /// Toolbar action that closes the utility. MainForm's top toolbar refers to it by the name
        /// "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Main action. It first validates the inputs. It then loops over each selected course: it
        /// makes sure every registration has a destination row, gathers the weighted source grades,
        /// and fills each empty destination row with their weighted average. A successful run moves
        /// to the MAGICSUCCESS view.
        /// </summary>
        public ActionConfiguration MakeMagicHappen
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "MAKEMAGICHAPPEN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Create Averages", "tw-icon-calculator"),
                    OnSuccessChangeToViewName = "MAGICSUCCESS",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {

                        // Collects every error. Each Update result is added with +=, so a single
                        // failed save makes WasSuccessful false and suppresses the summary at the
                        // end.
                        var return_val = ValidationResultCollection.Success;

                        var superTermID = p.GetValueOr<Guid?>("SuperTermID");
                        var termID = p.GetValueOr<Guid?>("TermID");
                        var programID = p.GetValueOr<Guid?>("ProgramID");
                        var destination_assessment_period_id = p.GetValueOr<Guid?>("AssessmentPeriodID");
                        var selected_assessment_type = p.GetValueOr<string>("AssessmentEntryType");

                        // All five required-field checks run before the early return, so every
                        // missing field is reported at once rather than one at a time.
                        if (!superTermID.HasValue)
                            return_val.AddResult("SuperTermID", $"Missing an Academic Year, please select an Academic Year to proceed.");
                        if (!termID.HasValue)
                            return_val.AddResult("TermID", $"Missing a Term, please select a Term to proceed.");
                        if (!programID.HasValue)
                            return_val.AddResult("ProgramID", $"Missing a Program, please select a program to proceed.");
                        if (!destination_assessment_period_id.HasValue)
                            return_val.AddResult("AssessmentPeriodID", $"Missing an Assessment Period to place the new averages into, please select one to proceed.");
                        if (selected_assessment_type == null)
                            return_val.AddResult("AssessmentEntryType", $"Missing an Assessment Type for the new average, please select one to proceed.");
                        if (!return_val.WasSuccessful)
                            return return_val;

                        // Whole tables are loaded once, and all later lookups are in-memory Where
                        // calls. Rows created during the loop are appended to
                        // all_student_join_assessments so later queries see them.
                        var all_course_join_assessment_periods = CourseJoinAssessmentPeriod.App.Search(null).PagedData;
                        var all_termgrp_join_assessment_periods = AssessmentPeriod.App.Search(null).PagedData;
                        var all_student_join_assessments = RegistrationJoinAssessmentPeriod.App.Search(null).PagedData;
                        var all_registrations = Registration.App.Search(null).PagedData;
                        var all_enrollments = Enrollment.App.Search(null).PagedData;
                        var all_assessments = Assessment.App.Search(null).PagedData;
                        // Courses are limited to the chosen academic year. co_info for each
                        // selected course is looked up in this list.
                        var all_courses = Course.App.GetBySuperTermID(superTermID.Value);
                        var all_students = Student.App.Search(null).PagedData;

                        var assessment_period_ids = new List<Guid>();

                        // The subview's data arrives under the property name
                        // AssessmentPeriodsInfo, which MainForm sets with WithPropertyName. The
                        // checkbox value inside it is a JSON string that is deserialized into a
                        // dictionary.
                        if (p.GetValueOr<Dictionary<string, object>>("AssessmentPeriodsInfo") is Dictionary<string, object> AssessmentPeriodsInfo)
                        {
                            var selections_from_form = new ParameterDictionary(AssessmentPeriodsInfo).GetValueOr<string>("AssessmentPeriodsSelections");

                            if (!string.IsNullOrEmpty(selections_from_form))
                            {
                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                var dict_form = serializer.Deserialize<ParameterDictionary>(selections_from_form);

                                // Only the keys are used. Each key must be a GUID string, or the
                                // Guid constructor throws a FormatException.
                                assessment_period_ids = dict_form.Keys.Select(x => new Guid(x)).ToList();
                            }
                        }

                        // Averaging needs at least two source periods. The check throws instead of
                        // adding to return_val, which ends the action with an exception message.
                        if (assessment_period_ids == null || assessment_period_ids.Count < 2)
                            throw new Exception("You need to select at least two Assessment Periods to average together before proceeding.");

                        var selected_course_ids = new List<Guid>();

                        // Course selections are read the same way, from the CoursesInfo subview
                        // data.
                        if (p.GetValueOr<Dictionary<string, object>>("CoursesInfo") is Dictionary<string, object> CoursesInfo)
                        {
                            var selections_from_form = new ParameterDictionary(CoursesInfo).GetValueOr<string>("CoursesSelections");

                            if (!string.IsNullOrEmpty(selections_from_form))
                            {
                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                var dict_form = serializer.Deserialize<ParameterDictionary>(selections_from_form);

                                selected_course_ids = dict_form.Keys.Select(x => new Guid(x)).ToList();
                            }
                        }

                        if (selected_course_ids == null || selected_course_ids.Count == 0)
                            throw new Exception("You need to select at least one Course to average assessments for before proceeding.");

                        // Replaces the All Courses entry with every course of the term and
                        // program. IDs already checked are not added twice, and the entry's own
                        // GUID is removed afterwards so it never reaches the course loop.
                        if(selected_course_ids.Contains(new Guid("854B9382-0F9F-4667-B63B-3269E547B733")))
                        {
                            var get_all = Course.App.GetByTermIDAndProgramID(termID.Value, programID.Value);

                            foreach(var course in get_all)
                            {
                                if (!selected_course_ids.Contains(course.CourseID))
                                    selected_course_ids.Add(course.CourseID);
                            }
                            selected_course_ids.Remove(new Guid("854B9382-0F9F-4667-B63B-3269E547B733"));
                        }

                        // Three message buffers, each with a used flag and a counter. The example
                        // lists stop growing after five entries, but the counters keep the full
                        // totals for the summary.
                        var course_messages = "<strong>The following courses had no assessments to average:</strong>";
                        var course_msgs_used = false;
                        var course_msgs_num = 0;

                        var ex_examples = "<strong>Examples of averages created for the following students (list displays a few examples only):</strong> ";
                        var ex_msgs_used = false;
                        var ex_msgs_num = 0;

                        var er_examples = "<strong>Could not create averages for the following students (list displays a few examples only):</strong> ";
                        var er_msgs_used = false;
                        var er_msgs_num = 0;

                        // Each selected course is processed independently. There are three phases:
                        // create missing destination rows, gather source grades, and average them
                        // into empty destination rows.
                        foreach (var cid in selected_course_ids)
                        {
                            var co_info = all_courses.Where(x => x.CourseID == cid).FirstOrDefault();

                            // Registrations for this course. Every one should end up with a row in
                            // the destination period.
                            var reg_matches = all_registrations.Where(x => x.CourseID == cid);

                            var all_aps_for_cid_did = new List<RegistrationJoinAssessmentPeriod.Full>();
                            // Destination rows already present for this course. This list becomes
                            // the set of rows the averaging loop fills.
                            all_aps_for_cid_did = all_student_join_assessments.Where(x => x.CourseID == cid && x.AssessmentPeriodID == destination_assessment_period_id).ToList();

                            foreach (var reg in reg_matches)
                            {
                                // A registration with no destination row gets one. It is saved
                                // with a fresh ID, then mirrored as a Full row with display fields
                                // so the rest of the action can treat it like the existing rows.
                                if(all_aps_for_cid_did.Where(x => x.RegistrationID == reg.RegistrationID).Count() == 0)
                                {
                                    var sjn_entry = RegistrationJoinAssessmentPeriod.App.NewWithAssessmentPeriodID(destination_assessment_period_id.Value);
                                    sjn_entry.RegistrationJoinAssessmentPeriodID = Guid.NewGuid();

                                    sjn_entry.RegistrationID = reg.RegistrationID;
                                    return_val += RegistrationJoinAssessmentPeriod.App.Update(sjn_entry);

                                    var sea = new RegistrationJoinAssessmentPeriod.Full();

                                    // A name of exactly two space-separated parts is flipped. For
                                    // example, "First Last" becomes "Last, First". One-part or
                                    // three-part names are kept as they are.
                                    var full_name_broken_down = reg.SearchName.Split(' ');
                                    var full_name_to_use = "";

                                    if (full_name_broken_down != null && full_name_broken_down.Count() == 2)
                                        full_name_to_use = full_name_broken_down[1] + ", " + full_name_broken_down[0];
                                    else
                                        full_name_to_use = reg.SearchName;

                                    sea.RegistrationJoinAssessmentPeriodID = sjn_entry.RegistrationJoinAssessmentPeriodID;
                                    sea.RegistrationID = sjn_entry.RegistrationID;
                                    sea.AssessmentPeriodID = destination_assessment_period_id.Value;

                                    sea.CourseID = cid;
                                    sea.CourseTitle = co_info.Title;
                                    sea.StudentTitle = full_name_to_use;
                                    sea.AssessmentPeriodTitle = all_termgrp_join_assessment_periods.Where(x => x.AssessmentPeriodID == destination_assessment_period_id.Value).Select(x => x.AssessmentPeriodTypeTitle).FirstOrDefault();

                                    // The mirror row is added to both lists. The second add is
                                    // what makes the averaging loop below fill the new row.
                                    all_student_join_assessments.Add(sea);

                                    all_aps_for_cid_did.Add(sea);
                                }
                            }

                            // Gathers every graded source row for this course across the chosen
                            // source periods, leaving out periods that are excluded from
                            // weighting.
                            var all_grades_to_average = new List<RegistrationJoinAssessmentPeriod>();

                            foreach (var aid in assessment_period_ids)
                            {
                                var cjap_co = all_course_join_assessment_periods.Where(x => x.CourseID == cid && x.AssessmentPeriodID == aid).FirstOrDefault();

                                var all_weights_for_crn = all_termgrp_join_assessment_periods.Where(x => x.AssessmentPeriodID == aid).FirstOrDefault();

                                // A course-level ExcludeFromWeightingOverride wins when it has a
                                // value, even false. Otherwise the period's ExcludeFromWeighting
                                // flag decides. For example, a period flagged as excluded still
                                // counts in a course whose override is false.
                                var exsluded_weights = ((cjap_co != null && cjap_co.ExcludeFromWeightingOverride.HasValue) ? cjap_co.ExcludeFromWeightingOverride.Value : all_weights_for_crn.ExcludeFromWeighting == true);

                                if (!exsluded_weights)
                                {
                                    // && binds tighter than ||, so a row is kept if it has a
                                    // non-empty AssessmentID or it has a PercentageEntered value.
                                    var match_registration_join = all_student_join_assessments.Where(x =>
                                    (x.CourseID == cid && x.AssessmentPeriodID == aid) && (x.AssessmentID != null && x.AssessmentID != Guid.Empty || x.PercentageEntered != null))
                                        .ToList();

                                    foreach (var valid_grades in match_registration_join)
                                    { 
                                            all_grades_to_average.Add(valid_grades);
                                    }
                                }
                            }

                            // Only destination rows with neither a letter grade nor a percentage
                            // are filled. Rows that already hold a grade are counted as skipped,
                            // which means existing grades are never overwritten.
                            foreach (var student in all_aps_for_cid_did)
                            {
                                if ((student.AssessmentID == null || student.AssessmentID == Guid.Empty) && student.PercentageEntered == null)
                                {
                                    // Source grades are matched to the destination row by
                                    // RegistrationID, so each student's average uses only their
                                    // own grades in this course.
                                    var grades_for_student = all_grades_to_average.Where(x => x.RegistrationID == student.RegistrationID).ToList();

                                    decimal sum_value = 0.0M;
                                    int sum_weight = 0;

                                    var js = "";
                                    var js_found = false;

                                    var js_num = 1;

                                    if (grades_for_student != null && grades_for_student.Count > 0)
                                    {
                                        // Running list of the grades used, shown in the example
                                        // message after the last comma is trimmed and a closing
                                        // bracket is added.
                                        var cust_grades_entered = "(";

                                        foreach (var qq3 in grades_for_student)
                                        {
                                            // When a row has both a percentage and a letter grade,
                                            // the percentage is used.
                                            var per_grade = (qq3.PercentageEntered.HasValue ? true : false);
                                            var no_valid = (qq3.AssessmentID == null || qq3.AssessmentID == Guid.Empty ? 1 : 0) == 1;

                                            var cust_aps = all_course_join_assessment_periods.Where(x => x.CourseID == cid && x.AssessmentPeriodID == qq3.AssessmentPeriodID).FirstOrDefault();
                                            var title_aps_cust = all_termgrp_join_assessment_periods.Where(x => x.AssessmentPeriodID == qq3.AssessmentPeriodID).FirstOrDefault();

                                            // A course-level WeightPercentageOverride wins when
                                            // set. Otherwise the period's WeightPercentage is
                                            // used.
                                            var custom_weight_val = cust_aps?.WeightPercentageOverride ?? title_aps_cust.WeightPercentage;


                                            // A zero weight does not stop the loop. It adds a
                                            // numbered explanation to js, so that after all of
                                            // this student's grades are scanned the exception
                                            // lists every bad weight. The period is blamed when
                                            // neither weight is positive, and the course override
                                            // otherwise.
                                            if (custom_weight_val == 0)
                                            {
                                                js_found = true;
                                                var first = false;
                                                var second = false;

                                                if (title_aps_cust.WeightPercentage <= 0)
                                                    first = true;
                                                if (cust_aps == null || (cust_aps.WeightPercentageOverride == null || cust_aps.WeightPercentageOverride <= 0))
                                                    second = true;
                                                if (first == true && second == true)
                                                    js += $" ({js_num++}) Assessment Period {title_aps_cust.AssessmentPeriodTypeTitle} ({title_aps_cust.AssessmentDueDate}) has an invalid weight";
                                                else if (second == true)
                                                    js += $" ({js_num++}) Course {co_info.Title} ({co_info.TermTitle}) has an invalid weight override";

                                            }
                                            else
                                            {
                                                if (per_grade)
                                                {
                                                    // Adds weight times grade. For example, weight 40
                                                    // with 80 percent adds 3200 to sum_value and 40 to
                                                    // sum_weight.
                                                    sum_value += (decimal)custom_weight_val * qq3.PercentageEntered.Value;
                                                    sum_weight += custom_weight_val;

                                                    cust_grades_entered += $"{qq3.PercentageEntered.Value.ToString("0.##")}, ";
                                                }
                                                else if (no_valid)
                                                {

                                                }
                                                else
                                                {
                                                    // A letter grade counts through the
                                                    // PercentWhenLetterGrade of its Assessment record. A
                                                    // missing record or a missing percent throws, which
                                                    // aborts the whole action with a message naming the
                                                    // student or grade.
                                                    var valid_check = all_assessments.Where(x => x.AssessmentID == qq3.AssessmentID.Value).FirstOrDefault();

                                                    if (valid_check == null)
                                                        throw new Exception($"An assessment used for {((all_students.Where(x => x.RegistrationID == qq3.RegistrationID).FirstOrDefault().SearchName ?? ""))} in {co_info.Title} with the AssessmentID of {qq3.AssessmentID.ToString()} cannot be found in the database (an admin user may have deleted it). To resolve this, you must locate the assessment for {((all_students.Where(x => x.RegistrationID == qq3.RegistrationID).FirstOrDefault().SearchName ?? ""))} and change it to a new assessment.");

                                                    var cu_me = valid_check.PercentWhenLetterGrade;

                                                    if (cu_me == null)
                                                        throw new Exception($"An error occured while attempting to average some assessments: the letter grade '{valid_check.Title}' has no 'Percent When Letter Grade' value, which is needed to calculate the value of all letter grades into an average. To resolve this, search for 'Assessment Types' in the Search Box in the Left Menu, then locate the letter grade and enter a 'Percent When Letter Grade' value or contact support@example.com for further assistance.");

                                                    // Weighted the same way as a percentage. A letter
                                                    // grade worth 90 with weight 60 adds 5400 and 60.
                                                    sum_value += (decimal)custom_weight_val * cu_me.Value;
                                                    sum_weight += custom_weight_val;

                                                    cust_grades_entered += $"{valid_check.Title}, ";
                                                }
                                               
                                            }

                                        }

                                        // Any zero weight found for this student aborts the
                                        // action. When no weight is positive, nothing is written
                                        // for this student.
                                        if (js_found)
                                            throw new Exception($"Error: Unable to average assessments because the following Assessment Periods have invalid weights (weights of 0 or less). If instead you intended not to use weighting for one of the following, then set it to 'Exclude From Weighting'. {js}");
                                        else if (sum_weight > 0)
                                        {
                                            // Weighted mean. Using the two examples above, (3200 +
                                            // 5400) / (40 + 60) = 86.
                                            var final_value = sum_value / sum_weight;

                                            var assessment_type_to_use = selected_assessment_type;

                                            // The default mode follows the course's own entry
                                            // type. A course type other than "Percentage" or
                                            // "LetterGrade" leaves the mode unchanged, so no
                                            // branch below saves anything.
                                            if (assessment_type_to_use == "DefaultAssessmentTypeFromCourse")
                                            {
                                                if (co_info.AssessmentEntryType == "Percentage")
                                                    assessment_type_to_use = "ForceAveragetoPercentage";
                                                else if (co_info.AssessmentEntryType == "LetterGrade")
                                                    assessment_type_to_use = "ForceAveragetoLetterGrade";
                                            }

                                            if (assessment_type_to_use == "ForceAveragetoPercentage")
                                            {
                                                // Rounds to two decimals, with halves rounded up in
                                                // size. For example, 86.125 becomes 86.13. The row
                                                // is then saved.
                                                student.PercentageEntered = Math.Round(final_value, 2, MidpointRounding.AwayFromZero);
                                                return_val += RegistrationJoinAssessmentPeriod.App.Update(student);

                                                if (ex_msgs_num < 5)
                                                    ex_examples += $@"<br />{student.StudentTitle} had grades {cust_grades_entered.TrimEnd().TrimEnd(',') + ")"} and received a new averaged & weighted grade of {student.PercentageEntered} for {co_info.Title} in {student.AssessmentPeriodTitle}.";

                                                ex_msgs_used = true;
                                                ex_msgs_num++;
                                            }
                                            else if (assessment_type_to_use == "ForceAveragetoLetterGrade")
                                            {

                                                // Picks the grade with the highest PercentAtLeast
                                                // that does not exceed the average. With thresholds
                                                // 90 and 80, an average of 86 gets the grade at 80.
                                                var grade_match = all_assessments
                                                    .Where(x => x.PercentAtLeast <= final_value)
                                                    .OrderByDescending(x => x.PercentAtLeast).FirstOrDefault();

                                                // When no grade threshold is at or below the
                                                // average, this student is skipped without a message
                                                // and without being counted.
                                                if (grade_match == null)
                                                    continue;

                                                student.AssessmentID = grade_match.AssessmentID;
                                                return_val += RegistrationJoinAssessmentPeriod.App.Update(student);

                                                if (ex_msgs_num < 5)
                                                    ex_examples += $@"<br />{student.StudentTitle} had grades {cust_grades_entered.TrimEnd().TrimEnd(',') + ")"} and received a new averaged & weighted grade of {grade_match.Title} for {co_info.Title} in {student.AssessmentPeriodTitle}.";

                                                ex_msgs_used = true;
                                                ex_msgs_num++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The student has no usable source grades. The course
                                        // title is added to the list once, while the counter goes
                                        // up for each such student.
                                        if (!course_messages.Contains(co_info.Title))
                                            course_messages += $" {co_info.Title},";

                                        course_msgs_used = true;
                                        course_msgs_num++;
                                    }
                                }
                                else
                                {
                                    // The destination row already holds a grade. It is counted as
                                    // skipped, and up to five names are listed as examples.
                                    if (er_msgs_num < 5)
                                        er_examples += $"<br />{student.StudentTitle} already has a grade for {co_info.Title} in {student.AssessmentPeriodTitle}.";

                                    er_msgs_used = true;
                                    er_msgs_num++;
                                }

                            }
                        }

                        // The summary paragraphs are appended only when every save succeeded.
                        // Otherwise return_val goes back with its failures and no summary.
                        if (return_val.WasSuccessful)
                        {
                            if (ex_msgs_used)
                            {
                                return_val.Message += "<p>" + ex_examples + "</p>";
                                return_val.Message += $"<p>A total of {ex_msgs_num} new averaged & weighted assessments were created.</p>";
                            }
                            if (er_msgs_used)
                            {
                                return_val.Message += "<p style='color: brown'>" + er_examples + "</p>";
                                return_val.Message += $"<p style='color: brown'>A total of {er_msgs_num} assessments already existed in the selected destination assessment period so they were skipped.</p>";
                            }
                            if (course_msgs_used)
                            {
                                // TrimEnd removes the comma after the last course title before the
                                // closing full stop.
                                return_val.Message += "<p style='color: blueviolet'>" + course_messages.TrimEnd(',') + ".</p>";
                            }
                        }

                        return return_val;
                    })
                };
            }
        }

        /// <summary>
        /// Main layout. The two subviews render this same view's ASSESSMENTPERIODS and COURSES
        /// states and reload whenever the listed properties change. Their data comes back to
        /// MakeMagicHappen under AssessmentPeriodsInfo and CoursesInfo.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string> { "SuperTermID", "TermID", "ProgramID", "CoursesSelections", "AssessmentPeriodsSelections", "AssessmentEntryType" },
                    IgnoreDirty = true,
                    Label = LabelConfiguration.TextOnly("Assessment Averaging Utility"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("SuperTermID"),
                        FieldConfiguration.Auto("TermID"),
                        FieldConfiguration.Auto("ProgramID"),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(AssessmentAveragingUtilityView), "ASSESSMENTPERIODS").WithPropertyName("AssessmentPeriodsInfo").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "TermID,SuperTermID", Type = DataAwareChangeTypeEnum.AlwaysRefresh })
                        }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.Simple("null", typeof(AssessmentAveragingUtilityView), "COURSES").WithPropertyName("CoursesInfo").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "TermID,ProgramID,SuperTermID", Type = DataAwareChangeTypeEnum.AlwaysRefresh })
                        }),
                        FieldConfiguration.TemplateField("<div style='position: relative;height: 90px;'><span style='text-align: center;display: block;color: plum;font-size: 16px;'>Assessment Period for New Averages</span><a style='position:absolute;padding:3rem;box-shadow:1px -1px 0 1px plum inset;-webkit-box-shadow:2px -2px plum inset;border:solid transparent;border-width:0 0 2rem 2rem;transition:.2s;top: 10%;margin: 0px 0 0 -36px;left: 50%;transform:rotate(-45deg);'></a>"),
                        FieldConfiguration.Auto("AssessmentEntryType"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                                FieldConfiguration.TemplateField(@"<div class='tw-warning-message-wrapper' style='color: inherit;width: 90%;border-color: plum;'><span style='font-size: 16px'><span class='icon-warning' style='color: plum; font-size: 20px'></span> Please be aware that this tool uses weight settings from Assessment Periods (or overrides in Courses) to calculate grades.<br />Assessment Periods and Courses designated 'Exclude From Weighting' are ignored.<br /><strong style='color: plum'>NOTE:</strong> Any existing assessments in the destination Assessment Period will <strong>NOT be overwitten</strong>; averages will be added to empty assessments ONLY!</div>"),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Button("MakeMagicHappen")
                        }).WithCssClass("tw-make-magic-button")
                    }
                };
            }
        }

        /// <summary>
        /// Checkbox form fed by the Programs state. Each box shows a program Title, and its value
        /// is the ProgramID.
        /// </summary>
        public LayoutConfiguration ProgramsForm
        {
            get
            {
                var fc = new FormConfiguration()
                {
                    LayoutCommand = "PROGRAMSFORM",
                    CssClass = "tw-assessment-averaging-chexkbox-group-wrapper",
                    DataFields = new List<string> { "PossiblePrograms", "ProgramsSelections" },
                    EmptyDatasetText = "&nbsp;",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h4>Programs</h4>"),
                        new CheckboxGroupConfiguration()
                        {
                            PropertyName = "ProgramsSelections",
                            GetItemsFromPropertyName = "PossiblePrograms",
                            GetItemsTextPropertyName = "Title",
                            GetItemsValuePropertyName = "ProgramID"
                        }
                    }
                };
                return fc;
            }
        }

        /// <summary>
        /// Course checkbox form. When HasCoursesWithoutTerms is truthy, the red warning with the
        /// untermed course titles is shown and the checkbox group is hidden. When the flag is
        /// falsey, only the checkboxes appear.
        /// </summary>
        public LayoutConfiguration CoursesForm
        {
            get
            {
                var fc = new FormConfiguration()
                {
                    LayoutCommand = "COURSESFORM",
                    CssClass = "tw-assessment-averaging-chexkbox-group-wrapper",
                    DataFields = new List<string> { "PossibleCourses", "CoursesSelections", "HasCoursesWithoutTerms", "CoursesWithoutTerms" },
                    EmptyDatasetText = "&nbsp;",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h4>Courses</h4>"),
                        FieldConfiguration.TemplateField("<p style='color: red'>You must select a Term and Program before you can choose Courses.<br /><br />{{#notEmpty CoursesWithoutTerms}}<span class='icon-warning'></span> If you are seeing this message after selecting a program, then that means there are courses in your Academic Year without a term. Before you can use this tool, you must assign the following courses to a term:<br />{{CoursesWithoutTerms}}{{/notEmpty}}</p>").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasCoursesWithoutTerms", Value = true, Type = DataAwareChangeTypeEnum.IsTruthy }),
                        new CheckboxGroupConfiguration()
                        {
                            PropertyName = "CoursesSelections",
                            GetItemsFromPropertyName = "PossibleCourses",
                            GetItemsTextPropertyName = "Title",
                            GetItemsValuePropertyName = "CourseID",
                            DataAwareness = new DataAwareChangeConfiguration { PropertyName = "HasCoursesWithoutTerms", Value = true, Type = DataAwareChangeTypeEnum.IsFalsey },
                        }
                    }
                };
                return fc;
            }
        }

        /// <summary>
        /// Source-period form. When HasAssessmentPeriods is false, it shows the red prompt to pick
        /// a term. When it is true, it shows a heading and the checkbox group labelled by
        /// AssessmentPeriodTypeTitle.
        /// </summary>
        public LayoutConfiguration AssessmentPeriodsForm
        {
            get
            {
                var fc = new FormConfiguration()
                {
                    LayoutCommand = "ASSESSMENTPERIODSFORM",
                    CssClass = "tw-assessment-averaging-chexkbox-group-wrapper",
                    DataFields = new List<string> { "PossibleAssessmentPeriods", "HasAssessmentPeriods", "AssessmentPeriodsSelections" },
                    EmptyDatasetText = "&nbsp;",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h4>FROM: Origin Assessment Periods</h4>Select assessment periods to average together."),
                        FieldConfiguration.TemplateField("<p style='color: red'>You must select a Term before you can choose Assessment Periods.<br />").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasAssessmentPeriods", Value = false, Type = DataAwareChangeTypeEnum.IsTruthy }),
                        FieldConfiguration.TemplateField("<h4>Assessment Periods</h4>").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasAssessmentPeriods", Value = true, Type = DataAwareChangeTypeEnum.IsTruthy }),
                        new CheckboxGroupConfiguration()
                        {
                            PropertyName = "AssessmentPeriodsSelections",
                            GetItemsFromPropertyName = "PossibleAssessmentPeriods",
                            GetItemsTextPropertyName = "AssessmentPeriodTypeTitle",
                            GetItemsValuePropertyName = "AssessmentPeriodID",
                            DataAwareness = new DataAwareChangeConfiguration { PropertyName = "HasAssessmentPeriods", Value = true, Type = DataAwareChangeTypeEnum.IsTruthy },
                        }
                    }
                };
                return fc;
            }
        }
    }
}
