/*
 * Gathers the attendance records of students enrolled in the chosen terms and programs and passes
 * each student's records to a caller-supplied function. Enrollment IDs come first from the term
 * and program logic. They limit a query that joins each enrollment to its student's attendance
 * and, when there is one, the occurrence. Optional filters are added while the query is still
 * composable. It is then read into memory, de-duplicated by AttendanceID, grouped by student,
 * ordered by name, and passed to Each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    public partial class ByProgramQuery
    {
        /// <summary>
        /// The attendance records of the students enrolled in the chosen terms and programs
        /// (school days within the term, or the occurrences of CourseID when one is given), grouped
        /// by student in name order; Each builds the rows of one student, a null list adds none.
        /// </summary>
        internal static List<ByProgramQuery> ForTermJoinProgramEach(Parameters Parameters, Func<IGrouping<Guid, AttendanceNotPresent>, List<ByProgramQuery>> Each)
        {
            // Attendance records hang off either a school day or an occurrence. These two class
            // IDs are read once, before the query, and decide which kind of record is kept and
            // whether IsSubItem is set.
            var school_day_class_id = new SchoolDay().GetSystemClassId();
            var occurrence_class_id = new Occurrence().GetSystemClassId();
            // The final ToList runs inside this block, so the database query and every call to
            // Each finish before the context is disposed.
            using (var ctx = (PlatformDataContext)new Galsanex.Platform.Application.Attendance().GetDataContext())
            {
                // Only the exact value "TERM" is rewritten to "By Term". Any other value, null
                // included, is passed through unchanged.
                var term_type = Parameters.ChooseTermType == "TERM" ? "By Term" : Parameters.ChooseTermType;
                // The returned IDs act only as a Contains filter below, so an empty result yields
                // no rows. The positional boolean arguments are matched by position, so their
                // order must be kept.
                var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, term_type, Parameters.TermID, Parameters.SuperTermID, null,
                    Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
                    true, false, false, false, false, true, false, false, false, Parameters.ShowAttritionStudents);

                // Attendance is joined by student, not by enrollment, so a student with two
                // matching enrollments yields each record twice. The occurrence join is a left
                // join, so school-day records still appear, with a null ParentTitle. With
                // CourseID, only occurrence records under that course are kept, with no term date
                // bounds. Without it, school-day records are kept when their date falls within the
                // term's begin and end dates, both ends included.
                var query = from e in ctx.tw_Enrollments
                            where enrollment_ids.Contains(e.EnrollmentID)
                            let tjp = e.tw_TermJoinProgram
                            let s = e.tw_Admission.tw_Student
                            from a in ctx.tw_Attendances
                            where a.AttendeeID == s.StudentID
                            from o in ctx.tw_Occurrences.Where(o => o.OccurrenceID == a.ParentID).DefaultIfEmpty()
                            where Parameters.CourseID.HasValue
                                ? (a.ParentSystemClassID == occurrence_class_id && o.ParentID == Parameters.CourseID)
                                : (a.ParentSystemClassID == school_day_class_id
                                    && Convert.ToDateTime(a.AttendedOn) >= Convert.ToDateTime(tjp.tw_Term.BeginDate)
                                    && Convert.ToDateTime(a.AttendedOn) <= Convert.ToDateTime(tjp.tw_Term.EndDate))
                            let ar = a.tw_AttendanceStatusArrival
                            let de = a.tw_AttendanceStatusDeparture
                            select new AttendanceNotPresent
                            {
                                // Status fields read through a missing status fall back to false
                                // or 0 through the nullable casts. NotPresent is true only when a
                                // status ID is set and that status is not Present. Enrollment
                                // notes are filled only when ShowEnrollmentAttendanceNotes is
                                // exactly true.
                                StudentID = s.StudentID,
                                ParentID = a.ParentID,
                                ParentSystemClassID = a.ParentSystemClassID,
                                Firstname = s.tw_Person.Firstname,
                                Lastname = s.tw_Person.Lastname,
                                ArrivalStatusID = a.ArrivalStatusID,
                                ArrivalStatusGroupID = ar.AttendanceStatusGroupID,
                                ArrivalStatusTitle = ar.Title,
                                ArrivalStatusGroupTitle = ar.tw_AttendanceStatusGroup.Title,
                                ArrivalStatusGroupUseWas = (bool?)ar.tw_AttendanceStatusGroup.UseWas ?? false,
                                ArrivalStatusGroupUseDays = (bool?)ar.tw_AttendanceStatusGroup.UseDays ?? false,
                                ArrivalNotPresent = a.ArrivalStatusID != null && !ar.Present,
                                ArrivalStatusOrder = (int?)ar.Order ?? 0,
                                ArrivalStatusGroupOrder = (int?)ar.tw_AttendanceStatusGroup.Order ?? 0,
                                ArrivalStatusIncludeInReport = (bool?)ar.OnAttendanceReports ?? false,
                                ArrivalStatusTime = a.ArrivalTime,
                                ShowArrivalStatusTime = (bool?)ar.tw_AttendanceStatusGroup.ShowTime ?? false,
                                DepartureStatusID = a.DepartureStatusID,
                                DepartureStatusGroupID = de.AttendanceStatusGroupID,
                                DepartureStatusTitle = de.Title,
                                DepartureStatusGroupTitle = de.tw_AttendanceStatusGroup.Title,
                                DepartureStatusGroupUseWas = (bool?)de.tw_AttendanceStatusGroup.UseWas ?? false,
                                DepartureStatusGroupUseDays = (bool?)de.tw_AttendanceStatusGroup.UseDays ?? false,
                                DepartureNotPresent = a.DepartureStatusID != null && !de.Present,
                                DepartureStatusOrder = (int?)de.Order ?? 0,
                                DepartureStatusGroupOrder = (int?)de.tw_AttendanceStatusGroup.Order ?? 0,
                                DepartureStatusIncludeInReport = (bool?)de.OnAttendanceReports ?? false,
                                DepartureStatusTime = a.DepartureTime,
                                ShowDepartureStatusTime = (bool?)de.tw_AttendanceStatusGroup.ShowTime ?? false,
                                OccurredOn = Convert.ToDateTime(a.AttendedOn),
                                TermID = tjp.TermID,
                                ProgramID = tjp.ProgramID,
                                TermTitle = tjp.tw_Term.Title,
                                ProgramTitle = tjp.tw_Program.Title,
                                TermBeginDate = Convert.ToDateTime(tjp.tw_Term.BeginDate),
                                TermEndDate = Convert.ToDateTime(tjp.tw_Term.EndDate),
                                ProgramOrder = tjp.tw_Program.Order,
                                ParentTitle = o.Title,
                                AttendanceID = a.AttendanceID,
                                IsSubItem = a.ParentSystemClassID == occurrence_class_id,
                                Note = a.Note,
                                EnrollmentAttendanceNotes = Parameters.ShowEnrollmentAttendanceNotes == true ? e.AttendanceNotes : null,
                                SuperTermTitle = tjp.tw_Term.tw_SuperTerm.Title,
                                SchoolDistrictID = e.SchoolDistrictID
                            };

                // Each filter is added only when its parameter has a value, and it becomes part of
                // the database query because it is applied before ToList.
                if (Parameters.StudentID.HasValue) query = query.Where(x => x.StudentID == Parameters.StudentID.Value);
                if (Parameters.SchoolDistrictID.HasValue) query = query.Where(x => x.SchoolDistrictID == Parameters.SchoolDistrictID);
                if (Parameters.ArrivalStatusID.HasValue) query = query.Where(x => x.ArrivalStatusID == Parameters.ArrivalStatusID);
                // During de-duplication, First keeps whichever enrollment's row comes first, so
                // the term and program fields come from that row. Groups are ordered by the last
                // and first name of their first row.
                if (Parameters.DepartureStatusID.HasValue) query = query.Where(x => x.DepartureStatusID == Parameters.DepartureStatusID);

                // A record seen through two enrollments of the student is counted once.
                return query.ToList().GroupBy(x => x.AttendanceID).Select(x => x.First()).GroupBy(x => x.StudentID).OrderBy(g => g.First().Lastname).ThenBy(g => g.First().Firstname)
                    .Select(Each).Where(x => x != null).SelectMany(x => x).ToList();
            }
        }
    }
}
