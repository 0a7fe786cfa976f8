/*
 * Defines the attendance-hours categories and the row shapes that carry attendance data in and out
 * of the report. Each category pairs a title and sort order with a Compare predicate over a single
 * status, with the arguments ordered IsPresent, IsArrival, IsExcused, StatusActive. Consider marks
 * which of a day's statuses the category looks at. The SpecialMode entries mark maximum-possible
 * and qualified totals, counted in days or in hours. AttendanceHourStudentProgramStatus holds one
 * student, program and day with separate arrival and departure status flags.
 * AttendanceHourStatusRow and AttendanceHourStatusGroupRow group students with an amount each, by
 * category or by status group.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
        /// <summary>
        /// A category is built once in Categories and then only read, apart from the chained
        /// WithConsider call.
        /// </summary>
        public class AttendanceHoursCategory
        {
            /// <summary>
            /// This constructor leaves Compare null, so these special entries carry no predicate.
            /// </summary>
            public AttendanceHoursCategory(string Title, int Order, SpecialMode SpecialCode) { this.Title = Title; this.Order = Order; this.SpecialCode = SpecialCode; }
            public AttendanceHoursCategory(string Title, int Order, SpecialMode SpecialCode, Func<bool, bool, bool, bool, bool> Compare) { this.Title = Title; this.Order = Order; this.SpecialCode = SpecialCode; this.Compare = Compare; }
            /// <summary>
            /// SpecialCode keeps its default None, so entries built this way are ordinary predicate
            /// categories.
            /// </summary>
            public AttendanceHoursCategory(string Title, int Order, Func<bool, bool, bool, bool, bool> Compare) { this.Title = Title; this.Order = Order; this.Compare = Compare; }
            public string Title { get; set; }
            public int Order { get; set; }
            public SpecialMode SpecialCode { get; set; }
            /// <summary>
            /// When WithConsider is not called, this stays at ArrivalOnly, the first enum member.
            /// </summary>
            public ConsiderMode Consider { get; set; }
            /// <summary>
            /// Sets Consider on this same instance and returns it, so the call can be chained
            /// inside the Categories initializer.
            /// </summary>
            public AttendanceHoursCategory WithConsider(ConsiderMode Consider)
            {
                this.Consider = Consider;
                return this;
            }

            /// <summary>
            /// Every predicate in Categories requires StatusActive, so an inactive status never
            /// matches any of them.
            /// </summary>
            public Func<bool, bool, bool, bool, bool> Compare { get; set; }

            /// <summary>
            /// Day and hour variants come in pairs, one for the maximum possible amount and one for
            /// the amount each student qualified for.
            /// </summary>
            public enum SpecialMode
            {
                None,
                MaxPossibleDayCount,
                QualifiedPerStudentDayCount,
                MaxPossibleHourCount,
                QualifiedPerStudentHourCount
            }

            public enum ConsiderMode
            {
                ArrivalOnly,
                Both,
                DepartureOnly
            }

            /// <summary>
            /// Four entries share Order 100 and repeat two titles, so only SpecialCode tells them
            /// apart. As an example, "Present for Arrival Only" gives true for an active present
            /// arrival and for an active absent departure, but false for a present departure.
            /// </summary>
            public static readonly List<AttendanceHoursCategory> Categories = new List<AttendanceHoursCategory>() {
                new AttendanceHoursCategory("Excused For Arrival", 10, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsArrival && IsExcused), // excused - called out
                new AttendanceHoursCategory("Not Excused For Arrival", 20,(IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsArrival && !IsExcused && !IsPresent), // not excused - unknown

                new AttendanceHoursCategory("Not Present For Arrival & Departure", 30, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && !IsPresent).WithConsider(ConsiderMode.Both), // not present for hours
                new AttendanceHoursCategory("Not Present For Arrival", 40, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsArrival && !IsPresent), // not present for hours

                new AttendanceHoursCategory("Present for Arrival & Departure", 50, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsPresent).WithConsider(ConsiderMode.Both), // present for hours
                new AttendanceHoursCategory("Present for Arrival", 60, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsPresent && IsArrival), // present for hours

                new AttendanceHoursCategory("Present for Arrival Only", 70, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && (IsArrival && IsPresent || !IsArrival && !IsPresent)).WithConsider(ConsiderMode.Both), // present for hours
                new AttendanceHoursCategory("Present for Departure", 80, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && !IsArrival && IsPresent).WithConsider(ConsiderMode.DepartureOnly), // present for hours
                new AttendanceHoursCategory("Present for Departure Only", 90, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && (IsArrival && !IsPresent || !IsArrival && IsPresent)).WithConsider(ConsiderMode.Both), // present for hours
                
                new AttendanceHoursCategory("Maximum Possible for Reporting", 100, SpecialMode.MaxPossibleDayCount),
                new AttendanceHoursCategory("Actual Qualified for Reporting", 100,SpecialMode.QualifiedPerStudentDayCount, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsArrival && (IsExcused || IsPresent)),

                new AttendanceHoursCategory("Maximum Possible for Reporting", 100, SpecialMode.MaxPossibleHourCount),
                new AttendanceHoursCategory("Actual Qualified for Reporting", 100,SpecialMode.QualifiedPerStudentHourCount, (IsPresent, IsArrival, IsExcused, StatusActive) => StatusActive && IsArrival && (IsExcused || IsPresent)),

            };

        }

        /// <summary>
        /// Students carries one Amount per student for this program and category, with DaysOrHours
        /// giving the unit.
        /// </summary>
        public class AttendanceHourStatusRow
        {
            public Guid ProgramID { get; set; }
            public int ProgramOrder { get; set; }
            public string ProgramTitle { get; set; }
            public string Category { get; set; }
            public string ArrivalStatusGroupsAndStatusesDescription { get; set; }
            public string DaysOrHours { get; set; }
            public List<AttendanceHourStudent> Students { get; set; }
        }

        /// <summary>
        /// Groups students by program, super term, arrival status group and arrival status title,
        /// not by category.
        /// </summary>
        public class AttendanceHourStatusGroupRow
        {
            public Guid ProgramID { get; set; }
            public int ProgramOrder { get; set; }
            public string ProgramTitle { get; set; }
            public string SuperTermTitle { get; set; }
            public string ArrivalStatusGroupTitle { get; set; }
            public string ArrivalStatusTitle { get; set; }
            public List<AttendanceHourStudent> Students { get; set; }
        }
        public class AttendanceHourStudent
        {
            public Guid StudentID { get; set; }
            public string StudentName { get; set; }
            /// <summary>
            /// Holds a count of days or hours, depending on the row that contains it.
            /// </summary>
            public decimal Amount { get; set; }
        }

        #region Linq to SQL
        /// <summary>
        /// Each instance is one student in one program on one school day, with the arrival and
        /// departure statuses kept side by side.
        /// </summary>
        public class AttendanceHourStudentProgramStatus
        {
            /// <summary>
            /// Held as a string, not a DateTime.
            /// </summary>
            public string Date { get; set; }

            public Guid ProgramID { get; set; }
            /// <summary>
            /// Nullable here, unlike the int ProgramOrder on the output rows.
            /// </summary>
            public int? ProgramOrder { get; set; }
            public string ProgramTitle { get; set; }

            public Guid StudentID { get; set; }
            public string StudentName { get; set; }
            public bool OpenAdmissionThisDay { get; set; }

            public Guid TermID { get; set; }
            public string TermTitle { get; set; }
            public Guid? SuperTermID { get; set; }
            public string SuperTermTitle { get; set; }

            /// <summary>
            /// Null when no arrival status is recorded; the matching bool flags then hold their
            /// default false.
            /// </summary>
            public Guid? ArrivalStatusID { get; set; }
            public string ArrivalStatusTitle { get; set; }

            public Guid? ArrivalStatusGroupID { get; set; }
            public string ArrivalStatusGroupTitle { get; set; }

            public bool ArrivalStatusIsPresent { get; set; }
            public bool ArrivalStatusIsExcused { get; set; }
            public bool ArrivalStatusActive { get; set; }

            public Guid? DepartureStatusID { get; set; }
            public string DepartureStatusTitle { get; set; }

            public Guid? DepartureStatusGroupID { get; set; }
            public string DepartureStatusGroupTitle { get; set; }

            public bool DepartureStatusIsPresent { get; set; }
            public bool DepartureStatusIsExcused { get; set; }
            public bool DepartureStatusActive { get; set; }

            public string DaysOrHours { get; set; }
            public decimal Amount { get; set; }
            public bool IncludeInHoursReport { get; set; }
            public bool TakeDailyAttendance { get; set; }
        }
        #endregion

}
