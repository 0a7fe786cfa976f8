using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Top donors by donor profile. Rows come from TopDonorsByDonorProfileQueryVersion2.
    /// </summary>
    public class TopDonorsByDonorProfileReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new TopDonorsByDonorProfileQueryVersion2(); } }
    }
}
