using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Donations
{
    /// <summary>
    /// Top donors by person (no companies). Rows come from TopDonorsByPersonQueryVersion2.
    /// </summary>
    public class TopDonorsByPersonReportv2 : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new TopDonorsByPersonQueryVersion2(); } }

        public TopDonorsByPersonReportv2()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
