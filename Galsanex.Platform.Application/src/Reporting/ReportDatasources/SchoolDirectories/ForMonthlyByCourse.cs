using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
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

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories {
    /// <summary>
    /// Each instance is one calendar for one course in one calendar month, holding that course's
    /// teachers, students and days.
    /// </summary>
    public class ForMonthlyByCourse : GalsanexReportDatasourceBase<Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.ByProgramAndTermStudentOnlyByCourseQuery.Parameters, ForMonthlyByCourse> {

        public override ValidationResultCollection ValidateParameters(Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.ByProgramAndTermStudentOnlyByCourseQuery.Parameters Parameters) {
            return ProgramChoicePickList.ValidateWithRequireWithThrow(Parameters.ChooseProgramType, Parameters.ProgramID, Parameters.ProgramGroupID, Parameters.StartProgramID, Parameters.EndProgramID);
        }

        /// <summary>
        /// This returns null rather than an empty list when the underlying query yields no rows.
        /// </summary>
        public override List<ForMonthlyByCourse> Run(Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.ByProgramAndTermStudentOnlyByCourseQuery.Parameters Parameters) {
            var query = new ByProgramAndTermStudentOnlyByCourseQuery();

            var DataBase = query.Run(Parameters);

            if (DataBase.Count == 0) return null;

            var d = DataBase.FirstOrDefault();
            // Validation checks only the program choice, yet TermID must be set here or .Value
            // throws.
            Galsanex.Platform.Application.Term term = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Galsanex.Platform.Application.Term, Galsanex.Platform.Application.Data.tw_Term, Galsanex.Platform.Application.Term.Full, System.Guid, Galsanex.Platform.Application.Term.App>.Get(Parameters.TermID.Value);

            // School days are fetched for the whole school year (SuperTermID) and then narrowed to
            // this term's date range.
            var days = Galsanex.Platform.Application.SchoolDay.App.GetByParentID(term.SuperTermID.Value, null).PagedData;

            if (days == null) {
                days = new List<Galsanex.Platform.Application.SchoolDay.Full>();
            }

            // Dates are compared as strings, inclusive at both ends. This only orders
            // chronologically while Date and the term bounds share a fixed format such as
            // yyyy-MM-dd, the format matched below. Only days flagged for daily attendance remain.
            days = days.Where(x => string.Compare(x.Date, term.BeginDate) >= 0 && string.Compare(x.Date, term.EndDate) <= 0 && x.TakeDailyAttendance == true).ToList();

            int? month = null;
            // Convert.ToInt32 throws on a non-numeric Month. The filter keeps that month in every
            // year the term spans.
            if (!string.IsNullOrEmpty(Parameters.Month)) {
                month = Convert.ToInt32(Parameters.Month);
            }

            if (month.HasValue) {
                int mo = month.Value; //have to do this once you use lambdas.
                days = days.Where(x => Convert.ToDateTime(x.Date).Month == mo).ToList();
            }

            var groupedbycourse = new List<Galsanex.Platform.Application.Course.Full>();
            // The first row seen for a CourseID supplies the course, program and term titles.
            // Later rows for the same course are skipped.
            foreach (var x in DataBase) {
                //For courses, we only want one row associated with the course; not one per student.
                var reportall = groupedbycourse.Where(y => y.CourseID == x.CourseID).Count();

                if (reportall > 0) continue; //we've already got al; do nothing.

                //Teachers
                var teachers = Galsanex.Platform.Application.CourseJoinTeacher.App.GetByCourseID(x.CourseID.Value, null).ToList();
                // Teacher titles are joined with ", ", e.g. two teachers give "A, B". No teachers
                // give an empty string.
                string teacherstring = "";
                if (teachers != null && teachers.Count > 0) {
                    int i = 0;
                    foreach (var z in teachers) {
                        if (i > 0) {
                            teacherstring = teacherstring + ", " + z.TeacherTitle;
                        } else {
                            teacherstring += z.TeacherTitle;
                        }
                        i++;
                    }
                }

                groupedbycourse.Add(new Galsanex.Platform.Application.Course.Full() { CourseID = x.CourseID.Value, Title = x.CourseTitle, ProgramTitle = x.ProgramTitle, TermTitle = x.TermTitle, TeacherTitle = teacherstring });
            }

            var grouped_outside = new List<ForMonthlyByCourse>();
            foreach (var coursegroup in groupedbycourse) {
                // Grouping by year, then by month, makes each course's calendars come out in
                // chronological order. A term crossing a year end yields separate months per year.
                var grouped_year_month_days = days.OrderBy(x => Convert.ToDateTime(x.Date).Year).GroupBy(x => Convert.ToDateTime(x.Date).Year);

                foreach (var dgroup_by_year in grouped_year_month_days) {
                    int yearint = dgroup_by_year.Key;

                    var nextgroupedbymonth = dgroup_by_year.OrderBy(x => Convert.ToDateTime(x.Date).Month).GroupBy(x => Convert.ToDateTime(x.Date).Month);

                    foreach (var dgroup in nextgroupedbymonth) {
                        int monthint = dgroup.Key;
                        DateTime dt = new DateTime(yearint, monthint, 1);

                        //Now get course occurrences for the course in question, and see if any of the days coincide. If they do, then the report
                        //should use only those days for the Day columns. If not, it should use all days.
                        //Honestly, we could maybe just query occurrences and student occurrences, but we don't have a ton of data to
                        //work with here, we don't need over all school years, so we'll bring down all occurrences, filter them by the days in hand,
                        //generate a court/we-md-yy date, and use this, but only if there are occurrences.
                        var byid = Galsanex.Platform.Application.Occurrence.App.GetByParentID(coursegroup.CourseID, null);
                        var ocs = byid.PagedData;
                        // This keeps only occurrences beginning in the current year and month.
                        var onlyforyear = ocs.Where(x => Convert.ToDateTime(x.BeginDateTime).Year == yearint);
                        var onlyformonth = onlyforyear.Where(x => Convert.ToDateTime(x.BeginDateTime).Month == monthint);

                        List<Galsanex.Platform.Application.SchoolDay.Full> occurrencesforthismonth = new List<Galsanex.Platform.Application.SchoolDay.Full>();

                        foreach (var o in onlyformonth) {
                            // An occurrence counts only if its date, formatted as yyyy-MM-dd,
                            // equals the Date string of a school day in this month's group.
                            var o2 = dgroup.FirstOrDefault(x => x.Date == o.BeginDateTime.ToString("yyyy-MM-dd"));
                            if (o2 != null && o2.TakeClassAttendance == true) {
                                //only want to count days that allow for class attendance, thus the period attendance is
                                //what we really want to track here; allows building a calendar for long as demo.
                                occurrencesforthismonth.Add(o2);
                            }
                        }

                        //We've go the courseoccurrence days now, let's pass it back to the report in question
                        bool useoccurrencedays = (Parameters.UseOccurrences == true && occurrencesforthismonth.Count > 0);

                        // The suffix shows which day set was used: "Course Days" when occurrence
                        // days were used, otherwise "Daily Attendance".
                        var coursecalendar = new ForMonthlyByCourse() { ProgramTitle = coursegroup.ProgramTitle, TermTitle = coursegroup.TermTitle, Title = string.Format("{0:MMMM yyyy} - {1}{2}", dt, coursegroup.Title, useoccurrencedays == true ? " - Course Days" : " - Daily Attendance"), Teachers = coursegroup.TeacherTitle };

                        // Every month's calendar for a course gets the same full student list;
                        // students are not filtered by month.
                        coursecalendar.Students = DataBase.Where(x => x.CourseID == coursegroup.CourseID).ToList();
                        coursecalendar.SchoolDays = useoccurrencedays == true ? occurrencesforthismonth.OrderBy(x => x.Date).ToList() : dgroup.OrderBy(x => x.Date).ToList(); //if there are no occurrences, but UseOccurrence is true, use the days.

                        grouped_outside.Add(coursecalendar);
                    }
                }
            }

            return grouped_outside;
        }

        #region Properties
        public List<Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.FlatCourseStudent> Students { get; set; }
        public List<Galsanex.Platform.Application.SchoolDay.Full> SchoolDays { get; set; }
        public string Title { get; set; }
        public string TermTitle { get; set; }
        public string ProgramTitle { get; set; }
        public string Teachers { get; set; }
        #endregion
    }
}
