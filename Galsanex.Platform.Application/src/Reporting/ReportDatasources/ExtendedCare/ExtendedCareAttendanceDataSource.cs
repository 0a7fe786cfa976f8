/*
 * Builds two extended-care attendance reports from checked-in signups. A signup counts only when
 * its participant's person is a student with an enrollment whose program and term match. The first
 * class needs a program and either today or a date range, and returns one flat row per check-in.
 * The second returns one row per program for today, each holding its checked-in participants. Each
 * Run opens its own data context and runs one query. It materializes the result with ToList before
 * it formats times and dates as strings, and the today report groups its rows in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare
{
    /// <summary>
    /// Extended Care Attendance Data Source
    /// </summary>
    class ExtendedCareAttendanceDataSource : GalsanexReportDatasourceBase<ExtendedCareAttendanceDataSource.Parameters, ExtendedCareAttendanceDataSource>
    {

        /// <summary>
        /// Validates the parameters
        /// </summary>
        /// <param name="Parameters">The paraeters</param>
        /// <returns>Validation Results</returns>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = Common.Lib.Validation.ValidationResultCollection.Success;

            // ProgramID is required in every case because Run compares enrollments against it.
            // When GetForToday is true the date range is not checked, and Run ignores it.
            if (!Parameters.ProgramID.HasValue) { result.AddResult("ProgramID", "Please provide a Program"); }
            if (!Parameters.GetForToday)
            {
                if (!Parameters.DateRangeStart.HasValue) result.AddResult("DateRangeStart", "Date range must be specified when not generating for just today.");
                if (!Parameters.DateRangeEnd.HasValue) result.AddResult("DateRangeEnd", "Date range must be specified when not generating for just today.");
            }

            return result;
        }

        /// <summary>
        /// Parameters for the report
        /// </summary>
        public class Parameters
        {
            public string ChooseProgramType {get;set;}
            public Guid? ProgramID { get; set; }
            public bool GetForToday { get; set; }
            public DateTime? DateRangeStart { get; set; }
            public DateTime? DateRangeEnd { get; set; }
        }
        /// <summary>
        /// One row per check-in of a participant who is a student enrolled in ProgramID on the
        /// occurrence's day, for today or the date range, in time then name order.
        /// </summary>
        public override List<ExtendedCareAttendanceDataSource> Run(Parameters Parameters)
        {
            // Today is the client's current date from client settings with the time cut off, so
            // the window follows the client's calendar day.
            var today = ClientSettings.ClientSettingsHelper.ClientNow().Date;
            // Reading .Value throws when a date is missing and GetForToday is false, so
            // ValidateParameters must pass first.
            var begin = Parameters.GetForToday ? today : Parameters.DateRangeStart.Value.Date;
            // The window is half-open, [begin, end), where end is the day after the last day. An
            // occurrence starting at 11:30 PM on the last day is included, and one starting at the
            // following midnight is not.
            var end = (Parameters.GetForToday ? today : Parameters.DateRangeEnd.Value.Date).AddDays(1);
            using (var ctx = (PlatformDataContext)new ExtendedCareSignup().GetDataContext())
            {
                // A signup counts only if it has a check-in time, its occurrence begins in the
                // window, and the person has some enrollment in ProgramID whose term includes the
                // occurrence's date, both ends inclusive. Any() means a student with several such
                // enrollments still yields one row per signup. Sorting happens in the query. The
                // ToList before the second Select makes the "t" short-time and short-date
                // formatting run in memory under the current culture.
                return (from s in ctx.tw_ExtendedCareSignups
                        let o = s.tw_Occurrence
                        let p = s.tw_ExtendedCareParticipant.tw_Person
                        where s.CheckInDateTime != null && o.BeginDateTime >= begin && o.BeginDateTime < end
                            && ctx.tw_Enrollments.Any(e => e.tw_Admission.tw_Student.PersonID == p.PersonID && e.tw_TermJoinProgram.ProgramID == Parameters.ProgramID
                                && Convert.ToDateTime(e.tw_TermJoinProgram.tw_Term.BeginDate) <= o.BeginDateTime.Date && Convert.ToDateTime(e.tw_TermJoinProgram.tw_Term.EndDate) >= o.BeginDateTime.Date)
                        orderby o.BeginDateTime, p.Lastname, p.Firstname
                        select new { Session = s.tw_ExtendedCareSession.Title, Group = s.tw_ExtendedCareSessionGroup.Title, o.BeginDateTime, o.EndDateTime, p.Firstname, p.Lastname })
                        .ToList().Select(x => new ExtendedCareAttendanceDataSource
                        {
                            ExtendedCareSessionTitle = x.Session,
                            ExtendedCareSessionGroupTitle = x.Group,
                            BeginDateTime = x.BeginDateTime.ToString("t"),
                            EndDateTime = x.EndDateTime.ToString("t"),
                            Date = x.BeginDateTime.ToShortDateString(),
                            ParticipantName = x.Firstname + " " + x.Lastname
                        }).ToList();
            }
        }

        public string ExtendedCareSessionTitle { get; set; }
        public string ExtendedCareSessionGroupTitle { get; set; }
        /// <summary>
        /// Begin and end are the occurrence's times as short-time strings, not the check-in time.
        /// Date is the occurrence's short date, and ParticipantName is the first name, a space,
        /// then the last name.
        /// </summary>
        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Date { get; set; }
        public string ParticipantName { get; set; }
    }

    /// <summary>
    /// Today-only variant that reads no dates from its parameters. It can cover one program or all
    /// programs.
    /// </summary>
    public class ExtendedCareAttendanceTodayDatasource : GalsanexReportDatasourceBase<ExtendedCareAttendanceTodayDatasource.Parameters, ExtendedCareAttendanceTodayDatasource>
    {
        /// <summary>
        /// Validates the parameters
        /// </summary>
        /// <param name="Parameters">The parameters</param>
        /// <returns>Validation Results</returns>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = Common.Lib.Validation.ValidationResultCollection.Success;
            // ProgramID is required only when ChooseProgramType equals "Individual Program"
            // exactly, which is an ordinal, case-sensitive comparison. Any other value, including
            // null, means all programs.
            if (Parameters.ChooseProgramType == "Individual Program") 
            {
                if (!Parameters.ProgramID.HasValue) { result.AddResult("ProgramID", "Please provide a Program"); }
            }
            return result;
        }

        /// <summary>
        /// Parameters for the report
        /// </summary>
        public class Parameters
        {
            public string ChooseProgramType { get; set; }
            public Guid? ProgramID { get; set; }
        }
        /// <summary>
        /// One row per program (only ProgramID for "Individual Program") with the participants
        /// enrolled in it who checked in today.
        /// </summary>
        public override List<ExtendedCareAttendanceTodayDatasource> Run(Parameters Parameters)
        {
            var today = ClientSettings.ClientSettingsHelper.ClientNow().Date;
            // Today and tomorrow bound the window from midnight to midnight in the client's date.
            var tomorrow = today.AddDays(1);
            // When false, the program filter in the query is switched off, and every program with
            // a matching enrollment is reported.
            var one_program = Parameters.ChooseProgramType == "Individual Program";
            using (var ctx = (PlatformDataContext)new ExtendedCareSignup().GetDataContext())
            {
                // This is a join, not Any(). Each checked-in signup today produces one row per
                // enrollment of that person whose term covers today, so a student enrolled in two
                // programs appears under both. Rows come back sorted by last name, then first
                // name.
                var rows = (from s in ctx.tw_ExtendedCareSignups
                            let o = s.tw_Occurrence
                            let p = s.tw_ExtendedCareParticipant.tw_Person
                            where s.CheckInDateTime != null && o.BeginDateTime >= today && o.BeginDateTime < tomorrow
                            from e in ctx.tw_Enrollments
                            let tjp = e.tw_TermJoinProgram
                            where e.tw_Admission.tw_Student.PersonID == p.PersonID && (!one_program || tjp.ProgramID == Parameters.ProgramID)
                                && Convert.ToDateTime(tjp.tw_Term.BeginDate) <= today && Convert.ToDateTime(tjp.tw_Term.EndDate) >= today
                            orderby p.Lastname, p.Firstname
                            select new { tjp.ProgramID, ProgramTitle = tjp.tw_Program.Title, ProgramOrder = tjp.tw_Program.Order, Session = s.tw_ExtendedCareSession.Title, Group = s.tw_ExtendedCareSessionGroup.Title, o.BeginDateTime, o.EndDateTime, p.Firstname, p.Lastname }).ToList();
                // Grouping runs in memory and keeps each group's rows in name order, and groups
                // are sorted by the program's Order. Begin and End span the group's earliest start
                // and latest end. For example, occurrences 7:00–8:00 and 15:00–18:00 give 7:00 AM
                // and 6:00 PM in an en-US culture. A program with no check-ins today produces no
                // row.
                return rows.GroupBy(x => x.ProgramID).OrderBy(g => g.First().ProgramOrder).Select(g => new ExtendedCareAttendanceTodayDatasource
                {
                    BeginDateTime = g.Min(x => x.BeginDateTime).ToString("t"),
                    EndDateTime = g.Max(x => x.EndDateTime).ToString("t"),
                    Date = today.ToShortDateString(),
                    ProgramName = g.First().ProgramTitle,
                    ProgramID = g.Key,
                    ProgramOrder = g.First().ProgramOrder,
                    Participants = g.Select(x => new ExtendedCareAttendanceShape { ParticipantName = x.Firstname + " " + x.Lastname, ExtendedCareSessionTitle = x.Session, ExtendedCareSessionGroupTitle = x.Group }).ToList()
                }).ToList();
            }
        }

        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Date { get; set; }
        public string ProgramName { get; set; }
        public Guid? ProgramID { get; set; }
        public int ProgramOrder { get; set; }
        /// <summary>
        /// One entry per row in the group, so a participant with two checked-in signups today is
        /// listed twice.
        /// </summary>
        public List<ExtendedCareAttendanceShape> Participants { get; set; }

    }
}
