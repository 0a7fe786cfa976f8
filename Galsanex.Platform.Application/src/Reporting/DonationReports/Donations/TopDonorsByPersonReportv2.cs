using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Top donors by person (no companies). Rows come from TopDonorsByPersonQueryVersion2.
    /// </summary>
    public class TopDonorsByPersonReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new TopDonorsByPersonQueryVersion2(); } }
    }
}
