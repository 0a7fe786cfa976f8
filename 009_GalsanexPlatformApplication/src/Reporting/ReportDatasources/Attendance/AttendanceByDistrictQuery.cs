using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    /// <summary>
    /// The query class is also its own row type, so each row carries the district, student, program
    /// and term fields plus that row's Days and DayTotals.
    /// </summary>
    public class AttendanceByDistrictQuery : GalsanexReportDatasourceBase<AttendanceByDistrictQuery.Parameters, AttendanceByDistrictQuery>
    {
        /// <summary>
        /// Only SchoolDistrictID, StartDate and EndDate are checked in ValidateParameters; the
        /// other filters are not required there.
        /// </summary>
        public class Parameters
        {
            public Guid? SchoolDistrictID { get; set; }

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
            public string yes { get; set; }
        }

        /// <summary>
        /// All failures are collected, not stopped at the first, so a missing district and a bad
        /// date range are reported together.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters) {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            if (Parameters.SchoolDistrictID == null) vrc.AddResult("School District", "You must select a school district");
            // A missing date gives one message covering both dates; the order and length checks
            // run only when both dates are present.
            if (Parameters.StartDate == null || Parameters.EndDate == null)  vrc.AddResult("Date Range", "Please select begin and end dates no more than 40 days apart");
            else
            {
                // Because of the else-if, the length check runs only for a correctly ordered
                // range, so a reversed range gets just the ordering message.
                if (Parameters.EndDate < Parameters.StartDate) vrc.AddResult("Date Range", "Start Date Must be before the End Date");
                else if ((Parameters.EndDate.Value - Parameters.StartDate.Value).TotalDays > 40) vrc.AddResult("Date Range", "Please select a date range 40 days or fewer.");
            }

            return vrc;
        }

        public List<AttendanceDay> Days { get; set; }
        public List<string> AttendanceTypes { get; set; }
        public List<DateTime> MonthDays { get; set; }
        public string EnrollmentStartDate { get; set; }
        public string EnrollmentEndDate { get; set; }
        public string StudentName { get; set; }
        public string StudentLastname { get; set; }
        public string StudentFirstname { get; set; }
        public string AttendanceSummary { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public int ProgramOrder { get; set; }
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public Guid StudentID { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid SchoolDistrictID { get; set; }
        public string SchoolDistrictTitle { get; set; }

        /// <summary>
        /// Pairs a date with an integer total for that date.
        /// </summary>
        public List<Tuple<DateTime, int>> DayTotals { get; set; }

        public string SchoolName { get; set; }
        public string SchoolAddress { get; set; }
        public string SchoolAddressMultiLine { get; set; }

        public string AttendanceAbbreviationKey { get; set; }

        public class AttendanceGather
        {
            public string EnrollmentStartDate { get; set; }
            public string EnrollmentEndDate { get; set; }
            public string StudentName { get; set; }
            public string StudentLastname { get; set; }
            public string StudentFirstname { get; set; }
            public Guid AttendanceID { get; set; }
            public string AttendanceDescription { get; set; }
            public int? ArrivalStatusTime { get; set; }
            public int? DepartureStatusTime { get; set; }
            public Guid? ArrivalStatusID { get; set; }
            public Guid? DepartureStatusID { get; set; }
            public DateTime OccurredOn { get; set; }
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
            public int? Day { get; set; }
            public int Year { get; set; }
            public string ArrivalStatusText { get; set; }
            public string ArrivalStatusTitle { get; set; }
            public string DepartureStatusText { get; set; }



            public Guid StudentID { get; set; }
            public string StudentTermSummary { get; set; }
            public bool IsSubItem { get; set; }
            public string Note { get; set; }
            public string EnrollmentAttendanceNotes { get; set; }
            public string SuperTermTitle { get; set; }
            public Guid SchoolDistrictID { get; set; }
            public string SchoolDistrictTitle { get; set; }
        }

        public class AttendanceDay
        {
            public Guid AttendanceID { get; set; }
            public string AttendanceDescription { get; set; }
            public int? ArrivalStatusTime { get; set; }
            public string ArrivalStatusText { get; set; }
            public int? DepartureStatusTime { get; set; }
            public string DepartureStatusText { get; set; }
            public Guid? ArrivalStatusID { get; set; }
            public Guid? DepartureStatusID { get; set; }
            public DateTime OccurredOn { get; set; }
            public string Note { get; set; }
            /// <summary>
            /// Holds an integer total for this attendance day.
            /// </summary>
            public int DayTotal { get; set; }
        }
    }
}
