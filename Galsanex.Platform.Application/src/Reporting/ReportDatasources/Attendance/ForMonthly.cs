/*
 * Builds monthly attendance sheets, one for each program and calendar month, from a term's school
 * days. Run loads the students and the term's daily-attendance school days, optionally keeps a
 * single month, and picks programs by range, by group or by term. It then splits the days by year
 * and then by month. Each program that has students gets one ForMonthly per month, holding that
 * month's days in date order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;
using Parameters = Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.ByTermThenProgramQuery.Parameters;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{

    public class ForMonthly : GalsanexReportDatasourceBase<Parameters, ForMonthly>
    {


        public override List<ForMonthly> Run(Parameters Parameters)
        { 
            // If no students come back, Run returns null, not an empty list.
            var students_list = new ByProgramAndTermStudentOnlyQuery().Run(Parameters);
            if (students_list.Count == 0) return null;
            // The term title is taken from the first student only.
            var termtitle = students_list.FirstOrDefault().TermTitle;
            // Parameters.TermID and term.SuperTermID must both have values, or .Value throws.
            var term = Term.App.Get(Parameters.TermID.Value);
            var schooldays = SchoolDay.App.GetByParentID(term.SuperTermID.Value, null).PagedData ?? new List<SchoolDay.Full>();
            // Days are compared as strings, so this relies on Date, BeginDate and EndDate sharing
            // a format that sorts in date order. Days not marked TakeDailyAttendance are dropped.
            schooldays = schooldays.Where(x => string.Compare(x.Date, term.BeginDate) >= 0 && string.Compare(x.Date, term.EndDate) <= 0 && x.TakeDailyAttendance).ToList();
            // An empty Month means all months. A non-numeric value makes Convert.ToInt32 throw.
            int? month = string.IsNullOrEmpty(Parameters.Month) ? null : (int?)Convert.ToInt32(Parameters.Month);
            if (month.HasValue)
            {
                var fmonth = month.Value;
                // The filter matches by month number only, so that month is kept in every year the
                // term covers.
                schooldays = schooldays.Where(x => Convert.ToDateTime(x.Date).Month == fmonth).ToList();
            }

            // Any ChooseProgramType other than exactly "PROGRAM" selects by program group.
            var programs = Parameters.ChooseProgramType == "PROGRAM" ? Program.App.GetFullProgramsBetween(Parameters.StartProgramID, Parameters.EndProgramID) : ProgramGroupJoinProgram.App.GetProgramsInGroup(Parameters.ProgramGroupID);
            // A null result falls back to every program in the term.
            if (programs == null)
            {
                var prg = Program.App.GetInTerm(term.TermID);
                if (prg == null) return null;
                programs = prg.Select(x => new Program.Full(x)).ToList();               
            }
            var ret = new List<ForMonthly>();
            foreach (var program in programs.OrderBy(x => x.Order))
            {
                var programtitle = program.Title;
                var students = students_list.Where(x => x.ProgramID == program.ProgramID).ToList();
                // Programs without students produce no sheets.
                if (students.Count == 0) continue;
                // Two years holding three months of days in total give three sheets for each
                // program.
                foreach (var daymonthgrp in schooldays
                    .OrderBy(x => Convert.ToDateTime(x.Date).Year)
                    .GroupBy(x => Convert.ToDateTime(x.Date).Year)
                )
                {
                    var year = daymonthgrp.Key;
                    foreach(var day_in_month in daymonthgrp
                        .OrderBy(x => Convert.ToDateTime(x.Date).Month)
                        .GroupBy(x => Convert.ToDateTime(x.Date).Month)
                        )
                    {
                        var month_ = day_in_month.Key;
                        var title = new DateTime(year, month_, 1);
                        var forselectedmonth = new ForMonthly()
                        {
                            ProgramTitle = programtitle,
                            TermTitle = termtitle,
                            Title = string.Format("{0:MMMM yyyy}", title),
                            Students = students,
                            SchoolDays = day_in_month.OrderBy(x => x.Date).ToList(),  
                        };
                        // If no school days survive the filters, no sheets are added and Run
                        // returns an empty list.
                        ret.Add(forselectedmonth);
                    }
                }
            }
            return ret;
        }
        #region Properties
        public List<FlatStudentParent> Students { get; set; }
        public List<SchoolDay.Full> SchoolDays { get; set; }
        public string Title { get; set; }
        public string TermTitle { get; set; }
        public string ProgramTitle { get; set; }
        #endregion
    }

}
