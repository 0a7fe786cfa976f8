using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Summaries
{
    /// <summary>
    /// Donation summary by donor profile. Rows come from DonationSummaryByDonorProfileQueryVersion2.
    /// </summary>
    public class DonationSummaryByDonorProfileReportv2 : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new DonationSummaryByDonorProfileQueryVersion2(); } }

        public DonationSummaryByDonorProfileReportv2()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
