/*
 * Produces a day-by-day attendance listing. For each student group from
 * ByProgramQuery.ForTermJoinProgramEach it emits one ByProgramQuery row per attendance record, in
 * date order. Each row carries calendar columns, formatted arrival and departure text, and the
 * student's Standard-style summary sentence repeated on every row. AttendanceNotPresent is the
 * input row shape both report classes read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    public class ByStudentAndMonthQuery : GalsanexReportDatasourceBase<ByProgramQuery.Parameters, ByProgramQuery>
    {
        /// <summary>
        /// Display style values accepted here; they differ from the style strings that
        /// GenerateStudentSummary checks.
        /// </summary>
        public const string _FULL = "Full";
        public const string _TRUANCIES_ONLY = "Truancies Only";

        /// <summary>
        /// Only the exact strings Full and Truancies Only pass. A null style fails, with nothing
        /// after the colon in the message, even though Run treats null as Full.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(ByProgramQuery.Parameters Parameters)
        {
            var errors = ValidationResultCollection.Success;

            var SearchType = Parameters.DisplayStyle;
            if (SearchType != _FULL && SearchType != _TRUANCIES_ONLY)
                errors.AddResult("DisplayStyle", "Unknown display style: " + SearchType);

            return errors;
        }

        public override List<ByProgramQuery> Run(ByProgramQuery.Parameters Parameters)
        {
            var display_style = Parameters.DisplayStyle ?? _FULL;
            var occurrence_class_id = new Occurrence().GetSystemClassId();
            var school_day_class_id = new SchoolDay().GetSystemClassId();

            var result = ByProgramQuery.ForTermJoinProgramEach(Parameters, (student) =>
            {
                var use_begin = Parameters.StartDate;
                var use_end = Parameters.EndDate;
                // The summary is always built in Standard style, whatever display style was
                // chosen, so it always yields a row. The parameter dates only affect its wording.
                var summ = ByProgramQuery.GenerateStudentSummary("Standard", use_begin, use_end, student);

                var student_name = "";
                var firstname = "";
                var lastname = "";

                var str = new List<ByProgramQuery>();
                var strTermName = "";

                // Records are emitted in OccurredOn order. In Truancies Only mode a record is
                // skipped when both arrival and departure were present.
                foreach (var d in student.OrderBy(x => x.OccurredOn))
                {
                    if (display_style == _TRUANCIES_ONLY)
                    {
                        if (!d.ArrivalNotPresent && !d.DepartureNotPresent)
                            continue;
                    }

                    // Name and term come from the first record that passes the filter.
                    if (student_name == "")
                    {
                        student_name = string.Format("{0} {1}", d.Firstname, d.Lastname);
                        firstname = d.Firstname;
                        lastname = d.Lastname;
                        strTermName = d.TermTitle;
                    }

                    // The text is the group title, plus " - " and the status title when they
                    // differ, plus the time in parentheses when the status asks for it and a time
                    // is recorded. A group Tardy with status Unexcused gives "Tardy - Unexcused".
                    var arrival_text = d.ArrivalStatusGroupTitle;
                    if (d.ArrivalStatusGroupTitle != d.ArrivalStatusTitle) arrival_text += string.Format(" - {0}", d.ArrivalStatusTitle);
                    if (d.ShowArrivalStatusTime && d.ArrivalStatusTime.HasValue) arrival_text += string.Format(" ({0})", DateTimeHelper.MakeHumanTime(d.ArrivalStatusTime.Value));

                    var departure_text = "";
                    // Departure text stays empty unless the departure status is flagged for the
                    // report; arrival text has no such check.
                    if (d.DepartureStatusIncludeInReport)
                    {
                        departure_text = d.DepartureStatusGroupTitle;
                        if (d.DepartureStatusGroupTitle != d.DepartureStatusTitle) departure_text += string.Format(" - {0}", d.DepartureStatusTitle);
                        if (d.ShowDepartureStatusTime && d.DepartureStatusTime.HasValue) departure_text += string.Format(" ({0})", DateTimeHelper.MakeHumanTime(d.DepartureStatusTime.Value));
                    }

                    // Records whose parent belongs to the Occurrence system class get the parent's
                    // title in front, e.g. a parent title followed by ": Tardy".
                    if (d.ParentSystemClassID == new Occurrence().GetSystemClassId())
                    {
                        arrival_text = d.ParentTitle + ": " + arrival_text;
                    }

                    // MonthYear is the zero-padded four-digit year followed by the two-digit
                    // month, so March gives yyyy03 and the keys sort by date when compared as
                    // text. Month and DayOfWeek use the current culture's names. Order and
                    // ProgramOrder both hold the program order.
                    str.Add(new ByProgramQuery
                    {
                        Month = string.Format("{0:MMMM}", d.OccurredOn),
                        Year = d.OccurredOn.Year,
                        Day = d.OccurredOn.Day,
                        DayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(d.OccurredOn.DayOfWeek).ToString(),
                        MonthYear = string.Format("{0:0000}{1:00}", d.OccurredOn.Year, d.OccurredOn.Month),
                        StudentName = student_name,
                        StudentFirstname = firstname,
                        StudentLastname = lastname,
                        ArrivalStatusText = arrival_text,
                        DepartureStatusText = departure_text,
                        StudentID = d.StudentID,
                        TermTitle = strTermName,
                        TermID = d.TermID,
                        ProgramID = d.ProgramID,
                        ProgramTitle = d.ProgramTitle,
                        Order = d.ProgramOrder,
                        StudentTermSummary = summ == null ? null : summ.AttendanceDescription,
                        IsSubItem = d.IsSubItem,
                        Note = d.Note,
                        EnrollmentAttendanceNotes = d.EnrollmentAttendanceNotes,
                        ProgramOrder = d.ProgramOrder
                    });
                }
                // The list is empty when every record was filtered out.
                return str;
            });

            return result;
        }
    }

    /// <summary>
    /// One attendance record joined with its student, term, program and status details. Arrival and
    /// Departure fields form parallel sets: the NotPresent and IncludeInReport flags decide what
    /// gets counted, and the group fields (UseWas, UseDays, titles) decide the wording.
    /// </summary>
    public class AttendanceNotPresent
    {
        public Guid StudentID { get; set; }
        public Guid ParentID { get; set; }
        public int ParentSystemClassID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public Guid? ArrivalStatusID { get; set; }
        public Guid? ArrivalStatusGroupID { get; set; }
        public string ArrivalStatusTitle { get; set; }
        public string ArrivalStatusGroupTitle { get; set; }
        public bool ArrivalStatusGroupUseWas { get; set; }
        public bool ArrivalStatusGroupUseDays { get; set; }
        public bool ArrivalNotPresent { get; set; }
        public int ArrivalStatusOrder { get; set; }
        public int ArrivalStatusGroupOrder { get; set; }
        public bool ArrivalStatusIncludeInReport { get; set; }
        public int? ArrivalStatusTime { get; set; }
        public bool ShowArrivalStatusTime { get; set; }
        public Guid? DepartureStatusID { get; set; }
        public Guid? DepartureStatusGroupID { get; set; }
        public bool DepartureStatusGroupUseWas { get; set; }
        public bool DepartureStatusGroupUseDays { get; set; }
        public string DepartureStatusTitle { get; set; }
        public string DepartureStatusGroupTitle { get; set; }
        public bool DepartureNotPresent { get; set; }
        public int DepartureStatusOrder { get; set; }
        public int DepartureStatusGroupOrder { get; set; }
        public bool DepartureStatusIncludeInReport { get; set; }
        public int? DepartureStatusTime { get; set; }
        public bool ShowDepartureStatusTime { get; set; }
        public DateTime OccurredOn { get; set; }
        public Guid TermID { get; set; }
        public Guid ProgramID { get; set; }
        public string TermTitle { get; set; }
        public string ProgramTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }
        public int ProgramOrder { get; set; }
        public string ParentTitle { get; set; }
        public Guid AttendanceID { get; set; }
        public int OrderingNumber { get; set; }
        public bool IsSubItem { get; set; }
        public string Note { get; set; }
        public string EnrollmentAttendanceNotes { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid? SchoolDistrictID { get; set; }
    }
}
