using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.DonationReports.Summaries
{
    /// <summary>
    /// Donation summary by person (no companies). Rows come from DonationSummaryByPersonQueryVersion2.
    /// </summary>
    public class DonationSummaryByPersonReportv2 : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new DonationSummaryByPersonQueryVersion2(); } }

        public DonationSummaryByPersonReportv2()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
