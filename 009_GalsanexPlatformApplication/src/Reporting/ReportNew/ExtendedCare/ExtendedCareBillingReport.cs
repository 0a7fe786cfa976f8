using Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare;

namespace Galsanex.Platform.Application.Reporting.ReportNew.ExtendedCare
{
    /// <summary>
    /// Extended care billing. Rows come from ExtendedCareBillingDataSource.
    /// </summary>
    public class ExtendedCareBillingReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ExtendedCareBillingDataSource(); } }

        public ExtendedCareBillingReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
