using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Summaries
{
    /// <summary>
    /// Donation summary by person (no companies). Rows come from DonationSummaryByPersonQueryVersion2.
    /// </summary>
    public class DonationSummaryByPersonReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new DonationSummaryByPersonQueryVersion2(); } }
    }
}
