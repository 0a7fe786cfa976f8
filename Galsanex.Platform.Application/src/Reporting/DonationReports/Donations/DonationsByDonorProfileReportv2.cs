using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Donations by donor profile. Rows come from DonationsByDonorProfileQueryVersion2.
    /// </summary>
    public class DonationsByDonorProfileReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new DonationsByDonorProfileQueryVersion2(); } }
    }
}
