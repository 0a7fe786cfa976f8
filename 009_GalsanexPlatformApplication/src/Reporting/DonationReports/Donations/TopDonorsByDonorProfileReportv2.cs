using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Top donors by donor profile. Rows come from TopDonorsByDonorProfileQueryVersion2.
    /// </summary>
    public class TopDonorsByDonorProfileReportv2 : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new TopDonorsByDonorProfileQueryVersion2(); } }

        public TopDonorsByDonorProfileReportv2()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
