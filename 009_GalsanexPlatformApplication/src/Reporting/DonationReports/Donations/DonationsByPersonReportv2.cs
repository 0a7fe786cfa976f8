using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Donations by person (no companies). Rows come from DonationsByPersonQueryVersion2.
    /// </summary>
    public class DonationsByPersonReportv2 : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new DonationsByPersonQueryVersion2(); } }

        public DonationsByPersonReportv2()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
