using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// Summary of donations by program. Rows come from ByTermAndProgramForDonationsSummaryQuery,
    /// over the same parameters as SchoolDirectoryWithDonationsReport.
    /// </summary>
    public class SchoolDirectoryWithDonationsSummaryReport : SchoolDirectoryWithDonationsReport
    {
        public override IReportDatasource ReportDatasource { get { return new ByTermAndProgramForDonationsSummaryQuery(); } }
    }
}
