/*
 * Builds one attendance report row per student for the chosen terms and programs.
 * ValidateParameters fills in a default term choice and collects input errors before Run executes.
 * Run loads the enrollments, terms, status groups and attendance records, then splits each record
 * into an arrival entry and a departure entry that carry a resolved status. A shared build lambda
 * turns a student's entries into per-group counts, once for school days with a breakdown by term
 * and once for each course. All queries are materialized inside one data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Linq.Dynamic;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.DailyAndCourseForTerm;

namespace Galsanex.Platform. Application.Reporting.ReportDatasources.Attendance {
    /// <summary>
    /// One instance is built per student. It carries that student's daily attendance summary and
    /// two per-course lists.
    /// </summary>
    public class DailyAndCourseAttendanceForTermQuery : GalsanexReportDatasourceBase<DailyAndCourseAttendanceForTermQuery.Parameters, DailyAndCourseAttendanceForTermQuery> {

        #region Parameters
        public class Parameters {
            public string ChooseTermType { get; set; }

            public Guid? TermID { get; set; }
            public Guid? SuperTermID { get; set; }

            public string ChooseProgramType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }

            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }

            public Guid? StudentID { get; set; }

            /// <summary>
            /// Run treats "Arrivals" and "Departures" as single-side selections; any other
            /// non-empty value counts both sides.
            /// </summary>
            public string AttendanceTypes { get; set; }

            public Guid? CourseID { get; set; }

            public bool HideStudentsWithPerfectCourseAttendance { get; set; }
            public bool DisplayCoursePresentCounts { get; set; }
            public bool DisplayCourseTruancyCounts { get; set; }
            public bool DisplayDailyAttendanceCounts { get; set; }
        }

        /// <summary>
        /// This mutates the caller's Parameters: a blank ChooseTermType becomes "By Term" before
        /// the checks run.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters) {
            var vrc = ValidationResultCollection.Success;

            if (string.IsNullOrEmpty(Parameters.ChooseTermType)) {
                Parameters.ChooseTermType = "By Term"; //UI will be more responsive if you just keep this as blank.
            }

            // The comparison is exact and case-sensitive. Any value other than "By Term" takes the
            // school-year path and needs SuperTermID instead of TermID.
            if (Parameters.ChooseTermType == "By Term") {
                if (!Parameters.TermID.HasValue) vrc.AddResult("TermID", "Please select a term.");
            } else {
                if (!Parameters.SuperTermID.HasValue) vrc.AddResult("SuperTermID", "Please select a school year.");
            }


            // Errors accumulate in vrc, so a missing term and missing attendance types are
            // reported together, not one at a time.
            if (string.IsNullOrEmpty(Parameters.AttendanceTypes)) {
                vrc.AddResult("AttendanceTypes", "Please make a Arrivals/Departures selection, the report cannot be run without a selection.");
            }
            return vrc;
        }
        #endregion

        /// <summary>
        /// One row per student enrolled in the chosen terms and programs (narrowed to StudentID):
        /// counts of the arrival and/or departure statuses (AttendanceTypes: "Arrivals",
        /// "Departures" or both) between StartDate and EndDate, per status group, excused or not,
        /// for the school days by term, and for each course's class occurrences (narrowed to
        /// CourseID). Every row lists every status group and term so the report's columns line
        /// up. HideStudentsWithPerfectCourseAttendance leaves out students with no non-present
        /// course status.
        /// </summary>
        public override List<DailyAndCourseAttendanceForTermQuery> Run(Parameters Parameters) {
            // These system class IDs identify an attendance's parent. A school-day parent makes it
            // daily attendance; an occurrence whose own parent is a course makes it course
            // attendance.
            var school_day_class_id = new SchoolDay().GetSystemClassId();
            var occurrence_class_id = new Occurrence().GetSystemClassId();
            var course_class_id = new Course().GetSystemClassId();
            // Trace: "Arrivals" gives arrivals=true and departures=false, "Departures" gives the
            // reverse, and any other value such as "Both" sets both to true.
            var arrivals = Parameters.AttendanceTypes != "Departures";
            var departures = Parameters.AttendanceTypes != "Arrivals";
            // Every query below ends in ToList, so no deferred query runs after the context is
            // disposed at the end of this block.
            using (var ctx = (PlatformDataContext)new Galsanex.Platform.Application.Attendance().GetDataContext()) {
                var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null,
                    Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
                    true, true, true, true, true, true, true, true, true, true);
                // A null StudentID leaves the filter open, so every enrolled student is kept.
                var enrollments = ctx.tw_Enrollments.Where(e => enrollment_ids.Contains(e.EnrollmentID) && (Parameters.StudentID == null || e.tw_Admission.StudentID == Parameters.StudentID));
                var students = (from e in enrollments
                                let s = e.tw_Admission.tw_Student
                                orderby s.tw_Person.Lastname, s.tw_Person.Firstname
                                select new { s.StudentID, s.tw_Person.Firstname, s.tw_Person.Lastname, s.StudentIdentification, e.tw_TermJoinProgram.ProgramID, ProgramTitle = e.tw_TermJoinProgram.tw_Program.Title, ProgramOrder = e.tw_TermJoinProgram.tw_Program.Order }).ToList();
                // The distinct terms are sorted in memory by begin date. This sort position
                // becomes TermCount.Order in build.
                var terms = enrollments.Select(e => e.tw_TermJoinProgram.tw_Term).Distinct().ToList().OrderBy(t => t.BeginDate.ToDateTime()).ToList();
                var groups = ctx.tw_AttendanceStatusGroups.OrderBy(g => g.Order).Select(g => new { g.AttendanceStatusGroupID, g.Title, g.Order, IsPresent = g.tw_AttendanceStatus.Any(x => x.Present) }).ToList();
                // This is an in-memory lookup that resolves arrival and departure status IDs to
                // their status records.
                var statuses = ctx.tw_AttendanceStatus.ToDictionary(x => x.AttendanceStatusID);
                // Each attendance must fall inside its enrollment's term dates and the optional
                // StartDate/EndDate bounds. The left join supplies the occurrence needed to test
                // course attendance. Distinct collapses duplicate matches from several enrollments
                // in the same term. An attendance that lies inside two enrolled terms is kept once
                // for each TermID.
                var records = (from e in enrollments
                               let tjp = e.tw_TermJoinProgram
                               from a in ctx.tw_Attendances
                               where a.AttendeeID == e.tw_Admission.StudentID
                                   && Convert.ToDateTime(a.AttendedOn) >= Convert.ToDateTime(tjp.tw_Term.BeginDate) && Convert.ToDateTime(a.AttendedOn) <= Convert.ToDateTime(tjp.tw_Term.EndDate)
                                   && (Parameters.StartDate == null || Convert.ToDateTime(a.AttendedOn) >= Parameters.StartDate) && (Parameters.EndDate == null || Convert.ToDateTime(a.AttendedOn) <= Parameters.EndDate)
                               from o in ctx.tw_Occurrences.Where(o => o.OccurrenceID == a.ParentID).DefaultIfEmpty()
                               where a.ParentSystemClassID == school_day_class_id
                                   || (a.ParentSystemClassID == occurrence_class_id && o.ParentSystemClassID == course_class_id && (Parameters.CourseID == null || o.ParentID == Parameters.CourseID))
                               select new { a.AttendanceID, a.AttendeeID, tjp.TermID, IsCourse = a.ParentSystemClassID == occurrence_class_id, CourseID = (Guid?)o.ParentID, a.ArrivalStatusID, a.DepartureStatusID }).Distinct().ToList();
                // Each record expands to two slots: index 0 is the arrival and index 1 the
                // departure. A slot is dropped when its side is not selected, its ID is null, or
                // the ID is not a known status. Example: with "Arrivals", a record with both IDs
                // yields one entry with IsArrival true.
                var sides = records.SelectMany(r => new[] { arrivals ? r.ArrivalStatusID : null, departures ? r.DepartureStatusID : null }
                    .Select((id, i) => (r.AttendeeID, r.TermID, r.IsCourse, r.CourseID, Status: id.HasValue && statuses.ContainsKey(id.Value) ? statuses[id.Value] : null, IsArrival: i == 0)))
                    .Where(x => x.Status != null).ToList();
                var courses = ctx.tw_Courses.Where(c => records.Select(r => r.CourseID).Distinct().Contains(c.CourseID)).ToDictionary(c => c.CourseID, c => c.Title);

                var rows = new List<DailyAndCourseAttendanceForTermQuery>();
                // The row takes its program from the student's first enrollment in last-name and
                // first-name order.
                foreach (var student in students.GroupBy(x => x.StudentID).Select(g => g.First())) {
                    var mine = sides.Where(x => x.AttendeeID == student.StudentID).ToList();
                    // build emits every group, including groups with zero counts. GrandTotal
                    // equals Excused plus Unexcused and also equals Arrival plus Departure.
                    // Example: an excused arrival and an unexcused departure in one group give
                    // GrandTotal 2, Excused 1, Unexcused 1, Arrival 1 and Departure 1. When
                    // by_term is set, every term gets a TermCount, even one with no entries.
                    Func<IEnumerable<(Guid AttendeeID, Guid TermID, bool IsCourse, Guid? CourseID, tw_AttendanceStatus Status, bool IsArrival)>, bool, List<AttendanceStatusGroupRow>> build = (list, by_term) => groups.Select(g => {
                        var in_group = list.Where(x => x.Status.AttendanceStatusGroupID == g.AttendanceStatusGroupID).ToList();
                        return new AttendanceStatusGroupRow {
                            AttendanceStatusGroupID = g.AttendanceStatusGroupID, Title = g.Title, Order = g.Order, IsPresent = g.IsPresent,
                            GrandTotal = in_group.Count, Excused = in_group.Count(x => x.Status.IsExcused), Unexcused = in_group.Count(x => !x.Status.IsExcused),
                            Arrival = in_group.Count(x => x.IsArrival), Departure = in_group.Count(x => !x.IsArrival),
                            Terms = !by_term ? null : terms.Select((t, i) => new TermCount {
                                Title = t.Title, Order = i, BeginDate = t.BeginDate, TermID = t.TermID,
                                Excused = in_group.Count(x => x.TermID == t.TermID && x.Status.IsExcused), Unexcused = in_group.Count(x => x.TermID == t.TermID && !x.Status.IsExcused) }).ToList()
                        };
                    }).ToList();
                    // Daily entries get the per-term breakdown; course groups are built without
                    // it.
                    var daily = build(mine.Where(x => !x.IsCourse), true);
                    var course_rows = mine.Where(x => x.IsCourse).GroupBy(x => x.CourseID.Value).OrderBy(c => courses[c.Key])
                        .Select(c => new CourseAttendance { CourseID = c.Key, Title = courses[c.Key], Groups = build(c, false) }).ToList();
                    // The check runs after counting. With the flag set, a student with no course
                    // entries at all also counts as perfect and is skipped.
                    if (Parameters.HideStudentsWithPerfectCourseAttendance && !mine.Any(x => x.IsCourse && !x.Status.Present)) continue;
                    // The year-to-date totals sum only non-present groups. HadNone is true when
                    // every non-present group has a zero GrandTotal. Both course summary
                    // properties receive the same list instance.
                    rows.Add(new DailyAndCourseAttendanceForTermQuery {
                        StudentID = student.StudentID, StudentName = student.Firstname + " " + student.Lastname, StudentFirstname = student.Firstname, StudentLastname = student.Lastname,
                        StudentIdentification = student.StudentIdentification, ProgramID = student.ProgramID, ProgramTitle = student.ProgramTitle, ProgramOrder = student.ProgramOrder,
                        DailyAttendanceSummary = new DailyAttendance {
                            Groups = daily, YearToDateExcused = daily.Where(g => !g.IsPresent).Sum(g => g.Excused), YearToDateUnexcused = daily.Where(g => !g.IsPresent).Sum(g => g.Unexcused),
                            HadNone = !daily.Any(g => !g.IsPresent && g.GrandTotal > 0)
                        },
                        CourseAttendanceSummary = course_rows,
                        CourseDaysPresentSummary = course_rows
                    });
                }
                return rows;
            }
        }

        #region Properties
        public Guid StudentID { get; set; }
        /// <summary>
        /// This is the first name, a space, then the last name.
        /// </summary>
        public string StudentName { get; set; }
        public string StudentLastname { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentIdentification { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        /// <summary>
        /// This comes from the program's Order value.
        /// </summary>
        public int ProgramOrder { get; set; }
        public DailyAttendance DailyAttendanceSummary { get; set; }
        public List<CourseAttendance> CourseAttendanceSummary { get; set; }
        public List<CourseAttendance> CourseDaysPresentSummary { get; set; }
        #endregion
    }
}
