using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// Summary of donations by program. Rows come from ByTermAndProgramForDonationsSummaryQuery.
    /// </summary>
    public class SchoolDirectoryWithDonationsSummaryReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByTermAndProgramForDonationsSummaryQuery(); } }

        public SchoolDirectoryWithDonationsSummaryReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
