/*
 * Builds the day-level rows for attendance hours. It first gets the IDs of the enrollments that
 * match the term, program and attrition choices. It then pairs each of those enrollments with
 * every school day of its term and left-joins the student's school-day attendance for that day.
 * All of this runs in one data context and is read into a list before the context is disposed. A
 * day with no attendance reads as not present, not excused and not active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    public partial class AttendanceHoursQuery
    {
        /// <summary>
        /// One row per enrolled student, program and school day of the term's school year between
        /// StartDate and EndDate, with that day's school-day attendance when there is one.
        /// OpenAdmissionThisDay: admitted by the day and not left before it.
        /// </summary>
        internal static List<AttendanceHourStudentProgramStatus> BuildCounts(ByProgramQuery.Parameters Parameters)
        {
            // Attendances are matched only when their parent class is SchoolDay, which leaves out
            // attendance taken against any other kind of parent.
            var school_day_class_id = new SchoolDay().GetSystemClassId();
            // The query below is deferred, so it must be enumerated by ToList before this using
            // block ends; a LINQ to SQL query run after its DataContext is disposed throws.
            using (var ctx = (PlatformDataContext)new Galsanex.Platform.Application.Attendance().GetDataContext())
            {
                // Only the value "TERM" is rewritten, to "By Term"; any other value, null
                // included, is passed through unchanged.
                var term_type = Parameters.ChooseTermType == "TERM" ? "By Term" : Parameters.ChooseTermType;
                // The boolean arguments are positional and must stay in the order the method
                // expects; ShowAttritionStudents goes last.
                var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, term_type, Parameters.TermID, Parameters.SuperTermID, null,
                    Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
                    true, false, false, false, false, true, false, false, false, Parameters.ShowAttritionStudents);

                // Each chosen enrollment is paired with every school day of its term's super term
                // that lies within the term's own begin and end dates. The days are then narrowed
                // by the optional StartDate and EndDate, where null means no bound on that side,
                // and by the optional StudentID. A student in two programs that term gets each day
                // twice, and a day with several matching attendance records gives one row per
                // record.
                var query = from e in ctx.tw_Enrollments
                            where enrollment_ids.Contains(e.EnrollmentID)
                            let tjp = e.tw_TermJoinProgram
                            let adm = e.tw_Admission
                            let s = adm.tw_Student
                            from d in ctx.tw_SchoolDays
                            where d.ParentID == tjp.tw_Term.SuperTermID
                                && Convert.ToDateTime(d.Date) >= Convert.ToDateTime(tjp.tw_Term.BeginDate)
                                && Convert.ToDateTime(d.Date) <= Convert.ToDateTime(tjp.tw_Term.EndDate)
                                && (Parameters.StartDate == null || Convert.ToDateTime(d.Date) >= Parameters.StartDate)
                                && (Parameters.EndDate == null || Convert.ToDateTime(d.Date) <= Parameters.EndDate)
                                && (Parameters.StudentID == null || s.StudentID == Parameters.StudentID)
                            from a in ctx.tw_Attendances.Where(a => a.ParentID == d.SchoolDayID && a.ParentSystemClassID == school_day_class_id && a.AttendeeID == s.StudentID).DefaultIfEmpty()
                            let ar = a.tw_AttendanceStatusArrival
                            let de = a.tw_AttendanceStatusDeparture
                            select new AttendanceHourStudentProgramStatus
                            {
                                // When DefaultIfEmpty finds no attendance, a and its statuses are
                                // null, so the ID and title fields come back null and the (bool?)
                                // casts with ?? false turn the flags to false.
                                // OpenAdmissionThisDay is true when the admitted date is empty or
                                // falls on or before the day, and no admission log shows a left
                                // date before the day. A student admitted on day 5 who left on day
                                // 20 gives true for days 5 to 20 and false for days 4 and 21.
                                Date = d.Date,
                                ProgramID = tjp.ProgramID,
                                ProgramOrder = tjp.tw_Program.Order,
                                ProgramTitle = tjp.tw_Program.Title,
                                StudentID = s.StudentID,
                                StudentName = s.tw_Person.Firstname + " " + s.tw_Person.Lastname,
                                OpenAdmissionThisDay = (adm.AdmittedDate == null || adm.AdmittedDate == "" || Convert.ToDateTime(adm.AdmittedDate) <= Convert.ToDateTime(d.Date))
                                    && !ctx.tw_AdmissionLogs.Any(l => l.AdmissionID == adm.AdmissionID && l.LeftDate != null && l.LeftDate != "" && Convert.ToDateTime(l.LeftDate) < Convert.ToDateTime(d.Date)),
                                TermID = tjp.TermID,
                                TermTitle = tjp.tw_Term.Title,
                                SuperTermID = tjp.tw_Term.SuperTermID,
                                SuperTermTitle = tjp.tw_Term.tw_SuperTerm.Title,
                                ArrivalStatusID = a.ArrivalStatusID,
                                ArrivalStatusTitle = ar.Title,
                                ArrivalStatusGroupID = ar.AttendanceStatusGroupID,
                                ArrivalStatusGroupTitle = ar.tw_AttendanceStatusGroup.Title,
                                ArrivalStatusIsPresent = (bool?)ar.Present ?? false,
                                ArrivalStatusIsExcused = (bool?)ar.IsExcused ?? false,
                                ArrivalStatusActive = (bool?)ar.Active ?? false,
                                DepartureStatusID = a.DepartureStatusID,
                                DepartureStatusTitle = de.Title,
                                DepartureStatusGroupID = de.AttendanceStatusGroupID,
                                DepartureStatusGroupTitle = de.tw_AttendanceStatusGroup.Title,
                                DepartureStatusIsPresent = (bool?)de.Present ?? false,
                                DepartureStatusIsExcused = (bool?)de.IsExcused ?? false,
                                DepartureStatusActive = (bool?)de.Active ?? false,
                                IncludeInHoursReport = d.tw_SchoolDayType.IncludeInHoursReport,
                                TakeDailyAttendance = d.tw_SchoolDayType.TakeDailyAttendance
                            };
                // Materializes the rows while ctx is still open, one entry for each match of
                // enrollment, day and attendance.
                return query.ToList();
            }
        }
    }
}
