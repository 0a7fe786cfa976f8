/*
 * Builds a per-program attendance summary for a date range, filling any missing start or end date
 * from the chosen term or academic year before it pulls per-student daily status rows through
 * AttendanceHoursQuery. Each status is sorted into the configured AttendanceHoursCategory buckets,
 * and each term-program's AttendanceHours JSON is turned into scheduled minutes per weekday. For
 * each program it walks every reportable date and every student, and tallies days per arrival
 * status plus days and scheduled minutes per category. It emits two shapes per program: Groups,
 * with one row per reportable arrival status, and Statuses, a pivot with one row per category that
 * gives each student's amount in days or hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using System.Web.Script.Serialization;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    /// <summary>
    /// Each instance is one program's result; Run returns one instance per program that appears in
    /// the daily status rows.
    /// </summary>
    public class AttendanceHoursForProgramQuery : GalsanexReportDatasourceBase<ByProgramQuery.Parameters, AttendanceHoursForProgramQuery>
    {
        public Guid ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public int ProgramOrder { get; set; }
        /// <summary>
        /// One row per reportable status in an arrival group, giving each student's count of days
        /// with that arrival status.
        /// </summary>
        public List<AttendanceHourStatusGroupRow> Groups { get; set; }
        /// <summary>
        /// Pivot rows, one per category in category Order, each giving every student's amount in
        /// days or hours.
        /// </summary>
        public List<AttendanceHourStatusRow> Statuses { get; set; }
        /// <summary>
        /// Fills Parameters.StartDate and EndDate in place when they are missing and the chosen
        /// term has dates. Throws when either date is still missing after that.
        /// </summary>
        public override List<AttendanceHoursForProgramQuery> Run(ByProgramQuery.Parameters Parameters)
        {
            // Copied onto every Groups row; it stays empty when no term or academic year was
            // chosen.
            string SuperTermTitle = "";
            AttendanceHoursQuery q = new AttendanceHoursQuery();

            // Exact string match; any other ChooseTermType skips the lookups, so the caller must
            // supply both dates.
            if (Parameters.ChooseTermType == "By Term")
            {
                if (Parameters.TermID != null)
                {
                    var term = Term.App.Get((Guid)Parameters.TermID);
                    SuperTermTitle = term.Title;
                    // Dates from the caller win, and the term's dates only fill gaps.
                    // Convert.ToDateTime parses the stored string and throws FormatException if it
                    // can't.
                    if (Parameters.StartDate == null && !String.IsNullOrEmpty(term.BeginDate))
                    {
                        Parameters.StartDate = Convert.ToDateTime(term.BeginDate);
                    }
                    if (Parameters.EndDate == null && !String.IsNullOrEmpty(term.EndDate))
                    {
                        Parameters.EndDate = Convert.ToDateTime(term.EndDate);
                    }
                }
            }
            else if (Parameters.ChooseTermType == "By Academic Year")
            {
                if (Parameters.SuperTermID != null)
                {
                    var superterm = SuperTerm.App.Get((Guid)Parameters.SuperTermID);
                    SuperTermTitle = superterm.Title;
                    if (Parameters.StartDate == null && !String.IsNullOrEmpty(superterm.BeginDate))
                    {
                        Parameters.StartDate = Convert.ToDateTime(superterm.BeginDate);
                    }
                    if (Parameters.EndDate == null && !String.IsNullOrEmpty(superterm.EndDate))
                    {
                        Parameters.EndDate = Convert.ToDateTime(superterm.EndDate);
                    }
                }
            }

            // Checked after the term fallback, so a term whose dates are set satisfies this
            // without explicit dates.
            if (Parameters.StartDate == null || Parameters.EndDate == null)
            {
                throw new Exception("Please indicate both Start and End Dates");
            }

            // Must run after the dates are resolved, because the query reads them from the same
            // Parameters object.
            List<AttendanceHourStudentProgramStatus> list_of_ahspss = q.Run(Parameters);

            List<AttendanceStatusGroup.Full> all_status_group = AttendanceStatusGroup.App.Search().PagedData;
            List<AttendanceStatus.Full> all_statuses = AttendanceStatus.App.Search().PagedData;
            // These four statuses stand in for a missing arrival or departure on days that are
            // included in hours reports (see the fallbacks inside the date loop).
            AttendanceStatus.Full full_credit_status_arrival = AttendanceStatus.App.GetPresentPresent(true);
            AttendanceStatus.Full half_credit_status = AttendanceStatus.App.GetAbsentExcused(true);
            AttendanceStatus.Full full_credit_status_depart = AttendanceStatus.App.GetPresentPresent(false);
            AttendanceStatus.Full no_credit_status = AttendanceStatus.App.GetNA(false);
            List<Program.Full> list_of_programs = Program.App.Search().PagedData;

            //Get term-program attendance hours
            var jsSerializer = new JavaScriptSerializer();
            // Loads every term-program row, not only this report's programs; rows are matched
            // later by ProgramID and TermID.
            var term_attendance_hours = TermJoinProgram.App.Search().PagedData;
            foreach (var attendance_hour in term_attendance_hours)
            {
                // An empty AttendanceHours string leaves the row's minutes dictionary null, and
                // such a row later gives 0 scheduled minutes.
                var daily_hours = String.IsNullOrEmpty(attendance_hour.AttendanceHours) ? null : jsSerializer.Deserialize<AttendanceHoursShape>(attendance_hour.AttendanceHours);
                if (daily_hours != null)
                {
                    // The dictionary is indexed by the integer value of DayOfWeek further down, so
                    // its keys must follow that numbering.
                    attendance_hour.AttendanceHourMinutesDictionary = TermJoinProgram.App.CreateAttendanceHoursDictionary(daily_hours);
                }
            }

            //Categorize status according to configurable AttendanceHoursCategory definitions
            var categories = AttendanceHoursCategory.Categories;
            // Maps each category to the status IDs it covers. Only statuses flagged
            // OnAttendanceReports are tested, using their Present flag, their group's IsArrival,
            // IsExcused and Active.
            Dictionary<AttendanceHoursCategory, List<Guid>> categorized_status_guids = new Dictionary<AttendanceHoursCategory, List<Guid>>();
            foreach (var category in categories)
            {
                if (category.Compare != null)
                {
                    var list_of_status_guids = all_statuses.Where(s => s.OnAttendanceReports)
                                .Where(s => category.Compare((bool)s.Present,
                                            all_status_group.Where(g => g.AttendanceStatusGroupID == s.AttendanceStatusGroupID).FirstOrDefault().IsArrival,
                                            s.IsExcused,
                                            s.Active))
                                .Select(s => s.AttendanceStatusID).ToList();
                    categorized_status_guids[category] = list_of_status_guids;
                }
                else
                {
                    // A category with no Compare gets an empty list. In the normal branch it then
                    // never counts a day, and its description stays empty.
                    categorized_status_guids[category] = new List<Guid>();
                }
            }

            //Calculate Student Program status counts
            List<AttendanceHoursForProgramQuery> all_programs = new List<AttendanceHoursForProgramQuery>();
            // Each distinct ProgramID in the daily rows becomes one result; programs with no rows
            // produce nothing.
            var uniqe_programs = list_of_ahspss.GroupBy(x => x.ProgramID);
            foreach (var program_group in uniqe_programs)
            {
                // Program title and order come from the full program list.
                Program.Full program = list_of_programs.Where(p => p.ProgramID == program_group.Key).FirstOrDefault();
                // A date appears once for each distinct pair of its IncludeInHoursReport and
                // TakeDailyAttendance flags.
                var student_date_combos = program_group.GroupBy(x => new { x.Date, IncludeInHoursReports = x.IncludeInHoursReport, x.TakeDailyAttendance }).Select(g => g.Key).ToList();
                // One entry per student, taking name and TermID from the student's first row and
                // sorting by name. This order sets the student order in both Groups and Statuses.
                var student_list = program_group.GroupBy(x => x.StudentID).Select(g => new
                {
                    StudentID = g.Key,
                    StudentName = g.First().StudentName,
                    TermID = g.First().TermID
                })
                .OrderBy(x => x.StudentName)
                .ToList();

                // Arrival status ID to student ID to number of days with that arrival status.
                var student_group_count = new Dictionary<Guid, Dictionary<Guid,int>>();
                // Category to student ID to number of qualifying days.
                var category_student_count_dictionary = new Dictionary<AttendanceHoursCategory, Dictionary<Guid, int>>();
                // Category to student ID to qualifying scheduled minutes.
                var category_student_qualified_hour_dictionary = new Dictionary<AttendanceHoursCategory, Dictionary<Guid, int>>();
                // Student ID to scheduled minutes summed over every processed date, which feeds
                // MaxPossibleHourCount.
                var student_attendance_hours_minutes_dictionary = new Dictionary<Guid, int>();

                //Loop through all participant/date combos...
                int days_count = student_date_combos.Where(x=>x.TakeDailyAttendance || x.IncludeInHoursReports).Count();

                // days_count uses the same flag test as the skip below, so MaxPossibleDayCount
                // equals the number of date entries that are processed, and it is the same for
                // every student.
                foreach (var date in student_date_combos)
                {
                    var this_date = Convert.ToDateTime(date.Date);
                    // Sunday is 0 through Saturday is 6, and this indexes the weekday minutes
                    // dictionary.
                    int this_date_day_of_week = (int)this_date.DayOfWeek;
                    if(!date.IncludeInHoursReports && !date.TakeDailyAttendance) continue;
                    foreach (var student in student_list)
                    {
                        var student_guid = student.StudentID;
                        // This program's row for the student on this date, or null if none exists;
                        // its status IDs may also be null.
                        var todays_final_status = program_group.Where(x => x.StudentID == student_guid && x.Date == date.Date).FirstOrDefault();
                        // Scheduled minutes come from the term-program row that matches this
                        // program and the student's TermID.
                        var todays_final_program = term_attendance_hours.Where(x => x.ProgramID == program.ProgramID && x.TermID == student.TermID).FirstOrDefault();
                        var todays_program_minutes = todays_final_program.AttendanceHourMinutesDictionary == null ? 0 : todays_final_program.AttendanceHourMinutesDictionary[this_date_day_of_week];
                        // Minutes are added before the OpenAdmissionThisDay skip below. For
                        // example, 180 minutes on each of 3 Mondays gives 540 minutes even on
                        // Mondays that are skipped, which shows as 9 hours under
                        // MaxPossibleHourCount.
                        student_attendance_hours_minutes_dictionary.TryGetValue(student_guid, out int existing_hours_minutes);
                        existing_hours_minutes += todays_program_minutes;
                        student_attendance_hours_minutes_dictionary[student_guid] = existing_hours_minutes;

                        //student status per day or hours count breakdown
                        var todays_actual_status_special = list_of_ahspss.Where(x => x.StudentID == student_guid && x.Date == date.Date).FirstOrDefault();

                        //Exclude alternate rows for days!
                        if (todays_actual_status_special == null || !todays_actual_status_special.OpenAdmissionThisDay)
                        {
                            // A day is left out of every status and category count when no row
                            // exists for this student and date, or when that row's
                            // OpenAdmissionThisDay is false. The lookup searches all programs'
                            // rows and takes the first match.
                            continue;
                        }

                        // With no recorded arrival, a day included in hours reports defaults to
                        // the full-credit arrival status if daily attendance is taken, and to the
                        // half-credit status if not. Any other day stays null and is not counted.
                        Guid? student_arrival_status_final_ID = todays_final_status?.ArrivalStatusID;
                        if (student_arrival_status_final_ID == null)
                        {
                            if (date.IncludeInHoursReports)
                            {
                                student_arrival_status_final_ID = date.TakeDailyAttendance ? full_credit_status_arrival.AttendanceStatusID : half_credit_status.AttendanceStatusID;
                            }
                        }

                        // The departure fallback follows the same rule, using the departure
                        // full-credit status or the no-credit status.
                        Guid? student_departure_status_final_ID = todays_final_status?.DepartureStatusID;
                        if (student_departure_status_final_ID == null)
                        {
                            if (date.IncludeInHoursReports)
                            {
                                student_departure_status_final_ID = date.TakeDailyAttendance ? full_credit_status_depart.AttendanceStatusID : no_credit_status.AttendanceStatusID;
                            }
                        }

                        // Only days with an arrival status are counted. A departure status alone
                        // adds nothing, even for DepartureOnly categories.
                        if (student_arrival_status_final_ID != null)
                        {

                            var student_key = student.StudentID;
                            // Get-or-create the inner dictionary; the write-back below stores a
                            // newly created one.
                            var hold_student_group_count = student_group_count.ContainsKey(student_arrival_status_final_ID.Value) ? student_group_count[student_arrival_status_final_ID.Value] : new Dictionary<Guid, int>();
                            var prior_count = hold_student_group_count.ContainsKey(student_key) ? hold_student_group_count[student_key] : 0;
                            prior_count += 1;
                            hold_student_group_count[student_key] = prior_count;


                            student_group_count[student_arrival_status_final_ID.Value] = hold_student_group_count;

                            foreach (var category in categories)
                            {
                                // The two MaxPossible categories are not tallied per day. They are
                                // filled at output time from days_count and the summed scheduled
                                // minutes.
                                if (category.SpecialCode == AttendanceHoursCategory.SpecialMode.MaxPossibleDayCount || category.SpecialCode == AttendanceHoursCategory.SpecialMode.MaxPossibleHourCount)
                                {
                                    continue;
                                }
                                var list_of_status_guids = categorized_status_guids[category];
                                var hold_student_category_count = category_student_count_dictionary.ContainsKey(category) ? category_student_count_dictionary[category] : new Dictionary<Guid, int>();
                                var hold_student_category_qualified_hour = category_student_qualified_hour_dictionary.ContainsKey(category) ? category_student_qualified_hour_dictionary[category] : new Dictionary<Guid, int>();

                                var prior_category_count = hold_student_category_count.ContainsKey(student_key) ? hold_student_category_count[student_key] : 0;
                                var prior_category_qualified_hour_count = hold_student_category_qualified_hour.ContainsKey(student_key) ? hold_student_category_qualified_hour[student_key] : 0;

                                bool increase_count = false;

                                // ArrivalOnly tests the arrival status, and DepartureOnly tests a
                                // departure status that must be present. Both needs arrival and
                                // departure in the list. Any other Consider value never counts.
                                if (category.Consider == AttendanceHoursCategory.ConsiderMode.ArrivalOnly)
                                {
                                    increase_count = list_of_status_guids.Contains((Guid)student_arrival_status_final_ID);
                                }
                                else if (category.Consider == AttendanceHoursCategory.ConsiderMode.DepartureOnly)
                                {
                                    increase_count = student_departure_status_final_ID.HasValue && list_of_status_guids.Contains((Guid)student_departure_status_final_ID);
                                }
                                else if (category.Consider == AttendanceHoursCategory.ConsiderMode.Both)
                                {
                                    increase_count = list_of_status_guids.Contains((Guid)student_arrival_status_final_ID) && student_departure_status_final_ID.HasValue && list_of_status_guids.Contains((Guid)student_departure_status_final_ID);
                                }
                                if (increase_count)
                                {
                                    prior_category_count = prior_category_count + 1;
                                    // The hours tally adds the weekday's scheduled minutes, not
                                    // the time actually attended, so a qualifying 180-minute day
                                    // adds 180.
                                    prior_category_qualified_hour_count = prior_category_qualified_hour_count + todays_program_minutes;
                                    hold_student_category_count[student_key] = prior_category_count;
                                    hold_student_category_qualified_hour[student_key] = prior_category_qualified_hour_count;
                                }

                                // The dictionaries are stored even when nothing was added, so
                                // every counted category gets an entry once any day is processed.
                                category_student_count_dictionary[category] = hold_student_category_count;
                                category_student_qualified_hour_dictionary[category] = hold_student_category_qualified_hour;
                            }
                        } //validate student_arrival_status_final_ID is not null
                    }
                }

                AttendanceHoursForProgramQuery program_result = new AttendanceHoursForProgramQuery()
                {
                    ProgramID = program.ProgramID,
                    ProgramOrder = program.Order,
                    ProgramTitle = program.Title
                };

                List<AttendanceHourStatusGroupRow> group_rows = new List<AttendanceHourStatusGroupRow>();
                // Only groups with IsArrival produce Groups rows, one per status in that group
                // that is on reports. Every student appears in each row, with 0 when the status
                // never occurred for them.
                foreach (var arrival_group in all_status_group.Where(x => x.IsArrival))
                {
                    var arrival_status_list = all_statuses
                        .Where(x => x.OnAttendanceReports)
                        .Where(x => x.AttendanceStatusGroupID == arrival_group.AttendanceStatusGroupID);

                    foreach (var arrival_status in arrival_status_list)
                    {
                        AttendanceHourStatusGroupRow group_row = new AttendanceHourStatusGroupRow()
                        {
                            ProgramID = program.ProgramID,
                            ProgramTitle = program.Title,
                            ProgramOrder = program.Order,
                            ArrivalStatusGroupTitle = arrival_group.Title,
                            ArrivalStatusTitle = arrival_status.Title,
                            SuperTermTitle = SuperTermTitle,
                            Students = student_list.Select(x => new AttendanceHourStudent
                            {
                                StudentID = x.StudentID,
                                StudentName = x.StudentName,
                                Amount = student_group_count.ContainsKey(arrival_status.AttendanceStatusID) ? student_group_count[arrival_status.AttendanceStatusID].ContainsKey(x.StudentID) ? student_group_count[arrival_status.AttendanceStatusID][x.StudentID] : 0 : 0
                            }).ToList()
                        };
                        group_rows.Add(group_row);
                    }
                }
                program_result.Groups = group_rows;

                //for PIVOT version:
                List<AttendanceHourStatusRow> status_rows = new List<AttendanceHourStatusRow>();
                // Pivot rows follow category Order, whatever order the categories were tallied in.
                foreach (var category in categories.OrderBy(x => x.Order))
                {
                    // first, look for group attendance status titles to include in final matrix display
                    var list_of_status_guids = categorized_status_guids[category];
                    // A list of "GroupTitle/StatusTitle" entries joined by "; " for the category's
                    // statuses. Statuses whose group is not in the list are dropped by the join.
                    string status_descriptions = string.Join("; ", all_statuses
                                            .Join(all_status_group, s => s.AttendanceStatusGroupID, g => g.AttendanceStatusGroupID, (s, g) => new { s, g })
                                            .Where(a => list_of_status_guids.Contains(a.s.AttendanceStatusID))
                                            .Select(a => string.Format("{0}/{1}", a.g.Title, a.s.Title)));
                    //second, determine if this row for displaying DayCounts or for displaying HourCounts
                    string days_or_hours = category.SpecialCode == AttendanceHoursCategory.SpecialMode.QualifiedPerStudentHourCount || category.SpecialCode == AttendanceHoursCategory.SpecialMode.MaxPossibleHourCount ? "Hours" : "Days";
                    //lastly, fill up amount columns, matrix style!
                    AttendanceHourStatusRow status_row = new AttendanceHourStatusRow()
                    {
                        ProgramID = program.ProgramID,
                        ProgramTitle = program.Title,
                        ProgramOrder = program.Order,
                        ArrivalStatusGroupsAndStatusesDescription = status_descriptions,
                        Category = category.Title,
                        DaysOrHours = days_or_hours
                    };

                    // dictionary of studentguid:count objects for a particular status category
                    var student_count_dictionary = category_student_count_dictionary.ContainsKey(category) ? category_student_count_dictionary[category] : null;
                    // Null when no day was processed for this program, and the lookups below treat
                    // null as 0.
                    var student_qualified_hour_dictionary = category_student_qualified_hour_dictionary.ContainsKey(category) ? category_student_qualified_hour_dictionary[category] : null;
                    var final_student_list = new List<AttendanceHourStudent>();
                    foreach (var student in student_list)
                    {
                        var student_count = 0;
                        int? student_qualified_hour_count = null;
                        // MaxPossibleDayCount gives every student the same days_count, while
                        // MaxPossibleHourCount gives each student's summed scheduled minutes.
                        if (category.SpecialCode == AttendanceHoursCategory.SpecialMode.MaxPossibleDayCount)
                        {
                            student_count = days_count;
                        }
                        else if (category.SpecialCode == AttendanceHoursCategory.SpecialMode.MaxPossibleHourCount)
                        {
                            student_qualified_hour_count = student_attendance_hours_minutes_dictionary.ContainsKey(student.StudentID) ? student_attendance_hours_minutes_dictionary[student.StudentID] : 0;
                        }
                        else
                        {
                            // The loop body doesn't use status_guid, so all that matters is
                            // whether the list is empty. With no statuses the hours stay null and
                            // the amount is a day count of 0.
                            foreach (var status_guid in list_of_status_guids)
                            {
                                if(category.SpecialCode == AttendanceHoursCategory.SpecialMode.QualifiedPerStudentHourCount)
                                {
                                    student_qualified_hour_count = student_qualified_hour_dictionary == null ? 0 : student_qualified_hour_dictionary.ContainsKey(student.StudentID) ? student_qualified_hour_dictionary[student.StudentID] : 0;
                                }
                                else
                                {
                                    student_count = student_count_dictionary == null ? 0 : student_count_dictionary.ContainsKey(student.StudentID) ? student_count_dictionary[student.StudentID] : 0;
                                }
                            }
                        }
                        // Minutes are shown as decimal hours, so 450 minutes becomes 7.5;
                        // otherwise the amount is the day count.
                        var student_amount = student_qualified_hour_count == null ? (decimal)student_count : Convert.ToDecimal(student_qualified_hour_count)/60;
                        final_student_list.Add(new AttendanceHourStudent() { StudentID = student.StudentID, StudentName = student.StudentName, Amount = student_amount });
                    }
                    status_row.Students = final_student_list;
                    status_rows.Add(status_row);
                }
                program_result.Statuses = status_rows;

                all_programs.Add(program_result);
            }

            // Programs are sorted by their configured Order. OrderBy is stable, so programs with
            // equal Order keep the order in which they were grouped.
            List<AttendanceHoursForProgramQuery> objs = all_programs.OrderBy(x => x.ProgramOrder).ToList();

            return objs;
        }
    }
}
