using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Summaries
{
    /// <summary>
    /// Donation summary by donor profile. Rows come from DonationSummaryByDonorProfileQueryVersion2.
    /// </summary>
    public class DonationSummaryByDonorProfileReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new DonationSummaryByDonorProfileQueryVersion2(); } }
    }
}
