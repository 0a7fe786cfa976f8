/*
 * Builds one narrative attendance sentence per student group and returns it as report rows, plus
 * static helpers that run the same report for one student and return only the sentence text. Run
 * hands ForTermJoinProgramEach the parameters and a callback. The callback receives a Guid-keyed
 * group of AttendanceNotPresent rows and passes it to GenerateStudentSummary, which tallies the
 * not-present arrival and departure statuses and renders them as text. The display style string
 * decides both how statuses are tallied (by individual status or by status group) and how the
 * sentence is worded. The class is also the row type, so its properties double as the report's
 * output columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    public partial class ByProgramQuery : GalsanexReportDatasourceBase<ByProgramQuery.Parameters, ByProgramQuery>
    {
        /// <summary>
        /// Filter values for the report, reused as is by ByStudentAndMonthQuery. ChooseTermType and
        /// DisplayStyle are free strings that the validation and summary code compare against
        /// literals.
        /// </summary>
        public class Parameters
        {
            public string ChooseTermType { get; set; }
            public Guid? TermID { get; set; }
            public Guid? SuperTermID { get; set; }
            public string ChooseProgramType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            public Guid? StudentID { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
            public Guid? FilterID { get; set; }
            public string DisplayStyle { get; set; }
            public bool? ShowEnrollmentAttendanceNotes { get; set; }
            public Guid? CourseID { get; set; }
            /// <summary>
            /// A plain bool, so it is false unless set; the term and school-year helpers pass it
            /// through.
            /// </summary>
            public bool ShowAttritionStudents { get; set; }
            public Guid? ArrivalStatusID { get; set; }
            public Guid? DepartureStatusID { get; set; }
            public Guid? SchoolDistrictID { get; set; }
        }

        /// <summary>
        /// Output columns. GenerateStudentSummary fills the student, term and program fields plus
        /// AttendanceDescription, while the calendar and status-text columns are filled by
        /// ByStudentAndMonthQuery.
        /// </summary>
        public string StudentName { get; set; }
        public string StudentLastname { get; set; }
        public string StudentFirstname { get; set; }
        public string AttendanceDescription { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public int ProgramOrder { get; set; }
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }
        public int Order { get; set; }
        public string BeginDateString { get; set; }
        public string EndDateString { get; set; }
        public string MonthYear { get; set; }
        public string Month { get; set; }
        public int Day { get; set; }
        public string DayOfWeek { get; set; }
        public int Year { get; set; }
        public string ArrivalStatusText { get; set; }
        public string DepartureStatusText { get; set; }
        public Guid StudentID { get; set; }
        public string StudentTermSummary { get; set; }
        public bool IsSubItem { get; set; }
        public string Note { get; set; }
        public string EnrollmentAttendanceNotes { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid SchoolDistrictID { get; set; }
        public string SchoolDistrictTitle { get; set; }

        /// <summary>
        /// Changes the incoming parameters: an empty ChooseTermType is set to "TERM" before the
        /// check. Only the exact value "TERM" requires TermID; any other value, whatever its text,
        /// requires SuperTermID instead.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var errors = ValidationResultCollection.Success;

            if (Parameters.ChooseTermType.IsEmpty())
                Parameters.ChooseTermType = "TERM";

            if(Parameters.ChooseTermType == "TERM")
            {
                if (!Parameters.TermID.HasValue)
                    errors.AddResult("TermID", "Please select a term!");
            }
            else
            {
                if (!Parameters.SuperTermID.HasValue)
                    errors.AddResult("SuperTermID", "Please select a school year!");
            }
            return errors;
        }

        /// <summary>
        /// A null display style becomes "Standard". StartDate and EndDate reach
        /// GenerateStudentSummary only to word the sentence, while the full parameter set, dates
        /// included, also goes to ForTermJoinProgramEach.
        /// </summary>
        public override List<ByProgramQuery> Run(Parameters Parameters)
        {
            var display_style = Parameters.DisplayStyle ?? "Standard";

            var use_begin = Parameters.StartDate;
            var use_end = Parameters.EndDate;

            return ForTermJoinProgramEach(Parameters, (student) =>
            {
                var summ = GenerateStudentSummary(display_style, use_begin, use_end, student);
                // A null summary (TruanciesOnly style with nothing counted) is handed back as null
                // rather than as an empty list.
                return summ == null ? null
                    : new List<ByProgramQuery> { summ };
            });
        }

        /// <summary>
        /// Walks the group twice: first to count each reportable not-present status, then to turn
        /// each counted key into a phrase. Header fields come from the first row only. Returns null
        /// only in TruanciesOnly style when nothing was counted; every other style, including an
        /// unlisted one, yields a row.
        /// </summary>
        internal static ByProgramQuery GenerateStudentSummary(string display_style, DateTime? OverrideStartDate, DateTime? OverrideEndDate, IGrouping<Guid, AttendanceNotPresent> student)
        {
            var student_name = "";
            var firstname = "";
            ByProgramQuery result = new ByProgramQuery();
            var term_title = "";
            var super_term_title = "";

            // Counts per key. Arrival and departure tallies share this dictionary, so an ID used
            // on both sides adds up across them: arrival status A missed twice and departure
            // status A missed once gives summ[A] = 3.
            var summ = new Dictionary<Guid, int>();

            foreach(var at in student)
            {
                // The still-empty name marks the first row, and that row's term, program and name
                // fields stand for the whole group.
                if (student_name.IsEmpty())
                {
                    student_name = string.Format("{0} {1}", at.Firstname, at.Lastname);
                    term_title = at.TermTitle;
                    super_term_title = at.SuperTermTitle;
                    firstname = at.Firstname;
                    result.TermTitle = at.TermTitle;
                    result.ProgramTitle = at.ProgramTitle;
                    result.TermBeginDate = at.TermBeginDate;
                    result.TermEndDate = at.TermEndDate;
                    result.TermID = at.TermID;
                    result.ProgramID = at.ProgramID;
                    result.SuperTermTitle = at.SuperTermTitle;
                    result.ProgramOrder = at.ProgramOrder;
                    result.StudentFirstname = at.Firstname;
                    result.StudentLastname = at.Lastname;
                }

                if (at.ArrivalNotPresent)
                {
                    if (at.ArrivalStatusIncludeInReport)
                    {
                        Guid? key = null;

                        // Standard and TruanciesOnly count individual statuses, while Summary and
                        // SuperTermSummary count by status group. Any other style leaves key null,
                        // so nothing is counted and the text falls through to perfect attendance.
                        if ((display_style == "Standard") || (display_style == "TruanciesOnly"))
                            key = at.ArrivalStatusID;

                        else if ((display_style == "Summary") || (display_style == "SuperTermSummary"))
                            key = at.ArrivalStatusGroupID;

                        // A row whose chosen ID is null is not counted.
                        if (key.HasValue)
                        {
                            // init.
                            var num = summ.ContainsKey(key.Value) ? summ[key.Value] : 0;
                            num++;
                            summ[key.Value] = num;
                        }
                    }
                }

                if (at.DepartureNotPresent)
                {
                    if (at.DepartureStatusIncludeInReport)
                    {
                        Guid? key = null;

                        // Uses the same keying as the arrival side.
                        if (display_style == "Standard" || display_style == "TruanciesOnly")
                            key = at.DepartureStatusID;

                        else if (display_style == "Summary" || display_style == "SuperTermSummary")
                            key = at.DepartureStatusGroupID;

                        if (key.HasValue)
                        {
                            // init.
                            var num = summ.ContainsKey(key.Value) ? summ[key.Value] : 0;
                            num++;
                            summ[key.Value] = num;
                        }
                    }
                }
            }

            var sb = new StringBuilder();
            var first_summ = true;
            // If every key is skipped below, the description ends up empty instead of reporting
            // perfect attendance.
            if (summ.Keys.Count > 0)
            {
                foreach (var statusid in summ.Keys)
                {
                    // Takes the first row that carries the key as a status or group ID on either
                    // side, to supply titles and wording flags. If both sides match, the arrival
                    // fields win in the checks below.
                    var thing = student.Where(x =>
                        x.ArrivalStatusID == statusid || x.DepartureStatusID == statusid
                        || x.ArrivalStatusGroupID == statusid || x.DepartureStatusGroupID == statusid)
                        .FirstOrDefault();

                    if (thing == null)
                        continue;

                    // Checks inclusion again, this time against the matched side of that
                    // representative row.
                    var include_in_report = (thing.ArrivalStatusID == statusid || thing.ArrivalStatusGroupID == statusid) ? thing.ArrivalStatusIncludeInReport : thing.DepartureStatusIncludeInReport;
                    if (!include_in_report)
                        continue;

                    if ((display_style == "Standard") || (display_style == "TruanciesOnly"))
                    {
                        // Only the first phrase gets the lead-in; each later phrase is joined with
                        // a comma.
                        if (first_summ)
                        {
                            // The lead-in adds " was" when the matched side's status group asks
                            // for it. Both override dates must be present for the "Between"
                            // wording; otherwise the term wording is used.
                            var use_was = thing.ArrivalStatusID == statusid || thing.ArrivalStatusGroupID == statusid ? thing.ArrivalStatusGroupUseWas : thing.DepartureStatusGroupUseWas;
                            if (OverrideStartDate.HasValue && OverrideEndDate.HasValue)
                            {
                                sb.AppendFormat("Between {0:d} and {1:d}, {2}{3} ", OverrideStartDate, OverrideEndDate, firstname, use_was ? " was" : "");
                            }
                            else
                            {
                                sb.AppendFormat("During the term, {0}{1} ", firstname, use_was ? " was" : "");
                            }
                            first_summ = false;
                        }
                        else
                            sb.Append(", ");

                        // The arrival titles are used only when the key equals the arrival status
                        // ID itself; otherwise the departure titles are used.
                        var status_title = (thing.ArrivalStatusID == statusid) ? thing.ArrivalStatusTitle :
                            thing.DepartureStatusTitle;
                        var group_title = (thing.ArrivalStatusID == statusid) ? thing.ArrivalStatusGroupTitle :
                            thing.DepartureStatusGroupTitle;
                        var status_count = summ[statusid];
                        var day_suffix = ((thing.ArrivalStatusID == statusid) ? thing.ArrivalStatusGroupUseDays : thing.DepartureStatusGroupUseDays) ? "day" : "time";

                        // Argument {4} is the day/time word and {3} the plural s. A group titled
                        // Absent with status Excused, count 2 and UseDays set renders "Absent -
                        // Excused 2 days"; count 1 with UseDays off renders "... 1 time".
                        sb.AppendFormat("{0} - {1} {2} {4}{3}",
                            group_title, status_title, status_count, status_count > 1 ? "s" : "", day_suffix);

                    }
                    else if (display_style == "Summary")
                    {
                        if (first_summ)
                        {
                            var use_was = thing.ArrivalStatusID == statusid || thing.ArrivalStatusGroupID == statusid ? thing.ArrivalStatusGroupUseWas : thing.DepartureStatusGroupUseWas;
                            if (OverrideStartDate.HasValue && OverrideEndDate.HasValue)
                            {
                                sb.AppendFormat("Between {0:d} and {1:d}, {2}{3} ", OverrideStartDate, OverrideEndDate, firstname, use_was ? " was" : "");
                            }
                            else
                            {
                                sb.AppendFormat("During the term, {0}{1} ", firstname, use_was ? " was" : "");
                            }
                            first_summ = false;
                        }
                        else
                            sb.Append(", ");

                        var group_title = (thing.ArrivalStatusGroupID == statusid) ? thing.ArrivalStatusGroupTitle :
                            thing.DepartureStatusGroupTitle;
                        var status_count = summ[statusid];
                        var day_suffix = ((thing.ArrivalStatusGroupID == statusid) ? thing.ArrivalStatusGroupUseDays : thing.DepartureStatusGroupUseDays) ? "day" : "time";

                        // Group title, count, then day or time, with an s only when the count is
                        // above 1, e.g. "Tardy 3 times".
                        sb.AppendFormat("{0} {1} {3}{2}", group_title, status_count, status_count > 1 ? "s" : "", day_suffix);
                    }
                    else if (display_style == "SuperTermSummary")
                    {
                        if (first_summ)
                        {
                            var use_was = thing.ArrivalStatusID == statusid || thing.ArrivalStatusGroupID == statusid ? thing.ArrivalStatusGroupUseWas : thing.DepartureStatusGroupUseWas;
                            if (OverrideStartDate.HasValue && OverrideEndDate.HasValue)
                            {
                                sb.AppendFormat("Between {0:d} and {1:d}, {2}{3} ", OverrideStartDate, OverrideEndDate, firstname, use_was ? " was" : "");
                            }
                            else
                            {
                                // Names the school year instead of the term, prefixing "the "
                                // unless the title already starts with "the" in any case. A title
                                // of "Fall Session" gives "During the Fall Session, " followed by
                                // the first name.
                                sb.AppendFormat("During {2}{0}, {1}{3} ", thing.SuperTermTitle, firstname, !thing.SuperTermTitle.ToLower().StartsWith("the") ? "the " : "", use_was ? " was" : "");
                            }
                            first_summ = false;
                        }
                        else
                            sb.Append(", ");

                        var group_title = (thing.ArrivalStatusGroupID == statusid) ? thing.ArrivalStatusGroupTitle :
                            thing.DepartureStatusGroupTitle;
                        var status_count = summ[statusid];
                        var day_suffix = ((thing.ArrivalStatusGroupID == statusid) ? thing.ArrivalStatusGroupUseDays : thing.DepartureStatusGroupUseDays) ? "day" : "time";

                        sb.AppendFormat("{0} {1} {3}{2}", group_title, status_count, status_count > 1 ? "s" : "", day_suffix);

                    }
                }
            }
            else
            {
                // With no counted statuses, TruanciesOnly returns null so the student is left out;
                // every other style reports perfect attendance.
                if (display_style == "TruanciesOnly")
                    return null;

                if (OverrideStartDate.HasValue && OverrideEndDate.HasValue)
                {
                    sb.AppendFormat("Between {0:d} and {1:d} {2} had perfect attendance", OverrideStartDate, OverrideEndDate, firstname);
                }
                else if (display_style == "SuperTermSummary")
                {
                    // Unlike the counted case, no "the" is added before the school-year title
                    // here.
                    sb.AppendFormat("During {0} {1} had perfect attendance", super_term_title, firstname);
                }
                else
                {
                    // A term title of Fall gives "During the Fall term ..."; an empty title gives
                    // "During the term ...".
                    sb.AppendFormat("During the {0}term {1} had perfect attendance", string.IsNullOrEmpty(term_title) ? "" : string.Concat(term_title, " "), firstname);
                }
            }

            result.StudentName = student_name;
            result.AttendanceDescription = sb.ToString();

            return result;
        }

        /// <summary>
        /// Runs the report for one student and term in Summary style. Returns the first row's
        /// sentence, or "No attendance." when no rows come back.
        /// </summary>
        public static String GenerateAttendanceSummaryForTerm(Guid StudentID, Guid TermID, bool IncludeAttritionStudent)
        {
            var parms = new Parameters
            {
                StudentID = StudentID,
                ChooseTermType = "By Term",
                TermID = TermID,
                DisplayStyle = "Summary",
                ShowAttritionStudents = IncludeAttritionStudent
            };

            var report_report_datasource = new ByProgramQuery();
            var lstReturn = report_report_datasource.Run(parms);

            if (lstReturn != null && lstReturn.Count > 0)
            {
                var result = lstReturn[0];
                return result.AttendanceDescription;
            }

            return "No attendance.";
        }

        /// <summary>
        /// Same run, keyed by course instead of term. Strips the term lead-in, so "During the term,
        /// " plus the name and phrases comes back as "Attendance Notes: " plus the name and
        /// phrases. Returns null, not "No attendance.", when no rows come back.
        /// </summary>
        public static String GenerateAttendanceSummaryForCourse(Guid StudentID, Guid CourseID)
        {
            var parms = new Parameters
            {
                StudentID = StudentID,
                CourseID = CourseID,
                DisplayStyle = "Summary"
            };

            var report_report_datasource = new ByProgramQuery();
            var lstReturn = report_report_datasource.Run(parms);

            if (lstReturn != null && lstReturn.Count > 0)
            {
                var result = lstReturn[0];

                var summ_text = result.AttendanceDescription;

                // A null or empty description is returned as is, without the prefix.
                if (!string.IsNullOrEmpty(summ_text))
                {
                    summ_text = summ_text.Replace("During the term, ", "").Replace("During the term", "").Replace("During the term ", "");
                    summ_text = string.Concat("Attendance Notes: ", summ_text);
                }

                return summ_text;
            }

            return null;
        }

        /// <summary>
        /// School-year variant in Summary style. The sentence still uses the term wording, because
        /// only SuperTermSummary names the school year.
        /// </summary>
        public static String GenerateAttendanceSummaryForSuperTerm(Guid StudentID, Guid SuperTermID)
        {
            var parms = new Parameters
            {
                StudentID = StudentID,
                SuperTermID = SuperTermID,
                DisplayStyle = "Summary",
                ChooseTermType = "By Academic Year"
            };

            var report_report_datasource = new ByProgramQuery();
            var lstReturn = report_report_datasource.Run(parms);

            if (lstReturn != null && lstReturn.Count > 0)
            {
                var result = lstReturn[0];
                return result.AttendanceDescription;
            }

            return "No attendance.";
        }

        /// <summary>
        /// Uses SuperTermSummary so the lead-in names the school year, and passes the attrition
        /// flag through.
        /// </summary>
        public static String GenerateAttendanceSummaryForOnlySuperTerm(Guid StudentID, Guid SuperTermID, bool IncludeAttritionStudents)
        {
            var parms = new Parameters
            {
                StudentID = StudentID,
                SuperTermID = SuperTermID,
                DisplayStyle = "SuperTermSummary",
                ChooseTermType = "By Academic Year",
                ShowAttritionStudents = IncludeAttritionStudents
            };

            var report_report_datasource = new ByProgramQuery();
            var lstReturn = report_report_datasource.Run(parms);

            if (lstReturn != null && lstReturn.Count > 0)
            {
                var result = lstReturn[0];
                return result.AttendanceDescription;
            }

            return "No attendance.";
        }

    }
}
