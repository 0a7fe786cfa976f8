using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Donations by donor profile. Rows come from DonationsByDonorProfileQueryVersion2.
    /// </summary>
    public class DonationsByDonorProfileReportv2 : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new DonationsByDonorProfileQueryVersion2(); } }

        public DonationsByDonorProfileReportv2()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
