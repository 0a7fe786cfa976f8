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
        /// <summary>
        /// Same rule as the ID card source: a school year or a term must be chosen, and a missing
        /// choice is reported against TermID.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue) results.AddResult("TermID", "Please select a school year or term!");

            return results;
        }
    }
}
