/*
 * Produces one summary row per program from the rows of ByTermAndProgramForDonationsQuery, ordered
 * by the program's order value. ValidateParameters requires a school year or a term before the
 * query runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByTermAndProgramForDonationsSummaryQuery : GalsanexReportDatasourceBase<
                                                    ByTermThenProgramQuery.Parameters,
                                                    SchoolDirectoryProgramSummary>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // Either ID is enough. The error is reported against TermID even when only the school
            // year is missing.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue) results.AddResult("TermID", "Please select a school year or term!");

            return results;
        }

        /// <summary>
        /// One line per program of the donation directory (ByTermAndProgramForDonationsQuery): its
        /// students, how many have a relative who gave, what those relatives gave (each relative
        /// counted once per program) and the average per giving student.
        /// </summary>
        public override List<SchoolDirectoryProgramSummary> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            return new ByTermAndProgramForDonationsQuery().Run(Parameters).GroupBy(x => x.ProgramID).Select(program =>
            {
                // A student counts as giving when any of their rows has a GiftTotal above zero.
                // Distinct collapses a student who appears once per relative.
                var gave = program.Where(x => x.GiftTotal > 0).Select(x => x.StudentID.Value).Distinct().ToList();
                var students = program.Select(x => x.StudentID).Distinct().Count();
                // A relative's gift is read from their first row only. For example, a parent with
                // two children in the program and GiftAmount 100 on both rows adds 100, not 200. A
                // missing GiftAmount counts as 0.
                var raised = program.Where(x => x.ParentID.HasValue).GroupBy(x => x.ParentID).Sum(x => x.First().GiftAmount ?? 0);
                // Program title and order come from the group's first row. AverageDonation is 0
                // when nobody gave; otherwise 300 raised over 2 giving students gives 150. Percent
                // divides as decimal so 1 of 3 is not truncated to 0, then formats it as a whole
                // percentage in the current culture. Students is at least 1 because every group
                // has a row.
                return new SchoolDirectoryProgramSummary
                {
                    ProgramID = program.Key.Value, ProgramTitle = program.First().ProgramTitle, Order = program.First().ProgramOrder,
                    TotalRaised = raised, AverageDonation = gave.Count == 0 ? 0 : raised / gave.Count, TotalStudents = students,
                    StudentsGaveCount = gave.Count, Percent = ((decimal)gave.Count / students).ToString("P0"), AlreadyStudent = gave
                };
            }).OrderBy(x => x.Order).ToList();
        }
    }
}
