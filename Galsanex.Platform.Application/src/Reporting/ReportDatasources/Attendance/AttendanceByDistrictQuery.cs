/*
 * Builds a per-student attendance report for one school district over a short date window. Run
 * reads StartDate.Value and EndDate.Value, which throw when either is null, so ValidateParameters
 * has to pass before Run is called. Run selects enrollments by the term and program choices and
 * joins them to the students' school-day attendance records, producing one flat AttendanceGather
 * row per record. It then groups those rows by student into instances of the query class itself.
 * Values that describe the whole window are computed once and the same list or string is assigned
 * to every row: MonthDays, DayTotals, AttendanceTypes, the abbreviation key and the address text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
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
            /// <summary>
            /// Required by validation. Run keeps only enrollments whose SchoolDistrictID equals
            /// this value.
            /// </summary>
            public Guid? SchoolDistrictID { get; set; }

            /// <summary>
            /// ChooseTermType, TermID and SuperTermID pass unchanged into
            /// CreateSuperTermAndTermLogicForEnrollments in Run. ChooseProgramType and the program
            /// ids below do the same, and that call picks the enrollment ids.
            /// </summary>
            public string ChooseTermType { get; set; }
            public Guid? TermID { get; set; }
            public Guid? SuperTermID { get; set; }
            public string ChooseProgramType { get; set; }

            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }

            /// <summary>
            /// When null, every student of the district is included; otherwise only this student's
            /// rows are kept.
            /// </summary>
            public Guid? StudentID { get; set; }

            /// <summary>
            /// Run drops the time of day from both dates and treats both ends as inclusive.
            /// </summary>
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
            public string yes { get; set; }
        }

        /// <summary>
        /// All failures are collected, not stopped at the first, so a missing district and a bad
        /// date range are reported together.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters) {
            // Failures are added to this collection, and it is returned whether or not any were
            // added.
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

        /// <summary>
        /// One row per student of the district with school-day attendance between StartDate and
        /// EndDate (in the chosen terms and programs): the student's days, with each day's status
        /// titles and 1 when the arrival status is a present one, and per date the number
        /// of the district's students present.
        /// </summary>
        public override List<AttendanceByDistrictQuery> Run(Parameters Parameters)
        {
            // Attendance records are kept only when their ParentSystemClassID equals this id, so
            // attendance attached to other parent classes is excluded.
            var school_day_class_id = new SchoolDay().GetSystemClassId();
            // Truncating both dates to midnight makes month_days run over whole calendar dates.
            var start = Parameters.StartDate.Value.Date;
            var end = Parameters.EndDate.Value.Date;
            // The context is disposed when the using block ends. For that reason gather is forced
            // with ToList inside the block, and all later grouping and counting runs in memory.
            using (var ctx = (PlatformDataContext)new Galsanex.Platform.Application.Attendance().GetDataContext())
            {
                // Returns the enrollment ids matching the term and program choices. The query
                // below filters on them with Contains.
                var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.ChooseTermType, Parameters.TermID, Parameters.SuperTermID, null,
                    Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID,
                    true, true, true, true, true, true, true, true, true, true);
                // Loaded once so that DayTotals and each day's DayTotal use the same definition of
                // present.
                var present_ids = ctx.tw_AttendanceStatus.Where(x => x.Present).Select(x => x.AttendanceStatusID).ToList();
                // One row per attendance record, and only when it falls inside both the requested
                // window and the term's BeginDate to EndDate. If a student has several matching
                // enrollments whose terms span the same date, that record appears once for each of
                // them.
                var gather = (from e in ctx.tw_Enrollments
                              where enrollment_ids.Contains(e.EnrollmentID) && e.SchoolDistrictID == Parameters.SchoolDistrictID
                              let tjp = e.tw_TermJoinProgram
                              let s = e.tw_Admission.tw_Student
                              where Parameters.StudentID == null || s.StudentID == Parameters.StudentID
                              from a in ctx.tw_Attendances
                              where a.AttendeeID == s.StudentID && a.ParentSystemClassID == school_day_class_id && a.ArrivalStatusID != null
                                  && Convert.ToDateTime(a.AttendedOn) >= start && Convert.ToDateTime(a.AttendedOn) <= end
                                  && Convert.ToDateTime(a.AttendedOn) >= Convert.ToDateTime(tjp.tw_Term.BeginDate) && Convert.ToDateTime(a.AttendedOn) <= Convert.ToDateTime(tjp.tw_Term.EndDate)
                              select new AttendanceGather
                              {
                                  // EnrollmentEndDate is taken from the term's EndDate rather than
                                  // from the enrollment. Both arrival text fields receive the same
                                  // arrival status Title.
                                  EnrollmentStartDate = e.EnrollmentDate,
                                  EnrollmentEndDate = tjp.tw_Term.EndDate,
                                  StudentName = s.tw_Person.Firstname + " " + s.tw_Person.Lastname,
                                  StudentLastname = s.tw_Person.Lastname,
                                  StudentFirstname = s.tw_Person.Firstname,
                                  AttendanceID = a.AttendanceID,
                                  ArrivalStatusTime = a.ArrivalTime,
                                  DepartureStatusTime = a.DepartureTime,
                                  ArrivalStatusID = a.ArrivalStatusID,
                                  DepartureStatusID = a.DepartureStatusID,
                                  OccurredOn = Convert.ToDateTime(a.AttendedOn),
                                  ProgramID = tjp.ProgramID,
                                  ProgramTitle = tjp.tw_Program.Title,
                                  ProgramOrder = tjp.tw_Program.Order,
                                  TermID = tjp.TermID,
                                  TermTitle = tjp.tw_Term.Title,
                                  ArrivalStatusText = a.tw_AttendanceStatusArrival.Title,
                                  ArrivalStatusTitle = a.tw_AttendanceStatusArrival.Title,
                                  DepartureStatusText = a.tw_AttendanceStatusDeparture.Title,
                                  StudentID = s.StudentID,
                                  Note = a.Note,
                                  SuperTermTitle = tjp.tw_Term.tw_SuperTerm.Title,
                                  SchoolDistrictID = e.SchoolDistrictID.Value,
                                  SchoolDistrictTitle = ctx.tw_SchoolDistricts.Where(x => x.SchoolDistrictID == e.SchoolDistrictID).Select(x => x.Title).FirstOrDefault()
                              }).ToList();

                // Every date from start to end inclusive, whether or not anyone attended. For
                // example, start and end nine days apart give 10 dates. After validation, at most
                // 41 dates are possible, because a range such as 23:00 on one day to 22:59 forty
                // days later passes the 40-day check yet spans 41 calendar dates.
                var month_days = Enumerable.Range(0, (end - start).Days + 1).Select(x => start.AddDays(x)).ToList();
                // For each date in month_days, this counts distinct students with a present
                // arrival status that day. Distinct keeps duplicate rows from inflating the count:
                // two present records for one student plus one for another student give 2. The
                // same list goes to every row.
                var day_totals = month_days.Select(x => Tuple.Create(x, gather.Where(g => g.OccurredOn.Date == x && g.ArrivalStatusID.HasValue && present_ids.Contains(g.ArrivalStatusID.Value)).Select(g => g.StudentID).Distinct().Count())).ToList();
                // Distinct arrival status titles across all students, in the order first met in
                // gather.
                var types = gather.Select(x => x.ArrivalStatusText).Distinct().ToList();
                // Pairs the first character of each title with the full title. For example, titles
                // Present and Tardy give "P = Present, T = Tardy".
                var key = string.Join(", ", types.Select(x => string.Format("{0} = {1}", x.Substring(0, 1), x)));
                // Address settings are read once and passed to both the single-line and the
                // multi-line address helpers.
                var c1 = ClientSettings.CompanyAddressLine1.GetValue(); var c2 = ClientSettings.CompanyAddressLine2.GetValue();
                var city = ClientSettings.CompanyCity.GetValue(); var state = ClientSettings.CompanyState.GetValue(); var zip = ClientSettings.CompanyZipCode.GetValue();

                // Groups rows by student and sorts each group by OccurredOn, so g[0] is that
                // student's earliest record. Program, term, enrollment and district fields all
                // come from that record. Groups are ordered by last name, then first name. A
                // student with no attendance in the window gets no row.
                return gather.GroupBy(x => x.StudentID).Select(g => g.OrderBy(x => x.OccurredOn).ToList()).OrderBy(g => g[0].StudentLastname).ThenBy(g => g[0].StudentFirstname)
                    .Select(g => new AttendanceByDistrictQuery
                    {
                        Days = g.Select(x => new AttendanceDay
                        {
                            AttendanceID = x.AttendanceID, ArrivalStatusTime = x.ArrivalStatusTime, ArrivalStatusText = x.ArrivalStatusText,
                            DepartureStatusTime = x.DepartureStatusTime, DepartureStatusText = x.DepartureStatusText, ArrivalStatusID = x.ArrivalStatusID,
                            DepartureStatusID = x.DepartureStatusID, OccurredOn = x.OccurredOn, Note = x.Note, AttendanceDescription = x.ArrivalStatusTitle,
                            DayTotal = x.ArrivalStatusID.HasValue && present_ids.Contains(x.ArrivalStatusID.Value) ? 1 : 0
                        }).ToList(),
                        AttendanceTypes = types,
                        MonthDays = month_days,
                        EnrollmentStartDate = g[0].EnrollmentStartDate,
                        EnrollmentEndDate = g[0].EnrollmentEndDate,
                        StudentName = g[0].StudentName,
                        StudentLastname = g[0].StudentLastname,
                        StudentFirstname = g[0].StudentFirstname,
                        ProgramID = g[0].ProgramID,
                        ProgramTitle = g[0].ProgramTitle,
                        ProgramOrder = g[0].ProgramOrder,
                        TermID = g[0].TermID,
                        TermTitle = g[0].TermTitle,
                        StudentID = g[0].StudentID,
                        SuperTermTitle = g[0].SuperTermTitle,
                        SchoolDistrictID = g[0].SchoolDistrictID,
                        SchoolDistrictTitle = g[0].SchoolDistrictTitle,
                        DayTotals = day_totals,
                        SchoolName = ClientSettings.CompanyName.GetValue(),
                        SchoolAddress = Galsanex.Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(c1, c2, city, state, zip, null),
                        SchoolAddressMultiLine = Galsanex.Common.Lib.Helpers.AddressHelper.MakeAddressForReport(c1, c2, city, state, zip, null),
                        AttendanceAbbreviationKey = key
                    }).ToList();
            }
        }

        /// <summary>
        /// One entry per gathered record for this student, in date order.
        /// </summary>
        public List<AttendanceDay> Days { get; set; }
        /// <summary>
        /// The same list instance is assigned to every row.
        /// </summary>
        public List<string> AttendanceTypes { get; set; }
        /// <summary>
        /// The dates from start to end inclusive; the same list instance is shared by all rows.
        /// </summary>
        public List<DateTime> MonthDays { get; set; }
        public string EnrollmentStartDate { get; set; }
        /// <summary>
        /// Filled from the term's EndDate of the student's earliest record.
        /// </summary>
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

        /// <summary>
        /// Built once in Run from AttendanceTypes and identical on every row.
        /// </summary>
        public string AttendanceAbbreviationKey { get; set; }

        /// <summary>
        /// Flat row produced by the query for each attendance record. Run folds these rows per
        /// student into Days and the row's header fields.
        /// </summary>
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

        /// <summary>
        /// Entry in Days for one attendance record. AttendanceDescription holds the arrival status
        /// title, and DayTotal uses the same present-status list as DayTotals.
        /// </summary>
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
