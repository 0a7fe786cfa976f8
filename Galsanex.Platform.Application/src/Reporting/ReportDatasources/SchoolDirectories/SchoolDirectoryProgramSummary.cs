/*
 * Per-program totals of students and money, with no behavior.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class SchoolDirectoryProgramSummary
    {
        public Guid ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public int Order { get; set; }
        public decimal TotalRaised { get; set; }
        public decimal AverageDonation { get; set; }
        public int TotalStudents { get; set; }
        public int StudentsGaveCount { get; set; }
        /// <summary>
        /// Percent is a string, not a number, so it cannot be summed.
        /// </summary>
        public string Percent { get; set; }
        /// <summary>
        /// This list is null until assigned.
        /// </summary>
        public List<Guid> AlreadyStudent { get; set; }
    }
}
