using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Donations by person (no companies). Rows come from DonationsByPersonQueryVersion2.
    /// </summary>
    public class DonationsByPersonReportv2 : DonationPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new DonationsByPersonQueryVersion2(); } }
    }
}
