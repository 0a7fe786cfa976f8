using Galsanex.Platform.Application.Reporting.ReportDatasources.Donations;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// Donations grouped by tag. Rows come from ByTagQuery.
    /// </summary>
    public class DonationsByTagReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByTagQuery(); } }

        public DonationsByTagReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
