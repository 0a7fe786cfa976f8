/*
 * Builds a report that creates a new DonorProfileSummaryQuery each time its datasource is read and
 * applies the shared plain detail layout once, when constructed.
 */
using Galsanex.Platform.Application.Reporting.ReportDatasources.Donations;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Donations
{
    /// <summary>
    /// One donor profile's summary. Rows come from DonorProfileSummaryQuery.
    /// </summary>
    public class DonorProfileSummaryReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new DonorProfileSummaryQuery(); } }

        public DonorProfileSummaryReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
