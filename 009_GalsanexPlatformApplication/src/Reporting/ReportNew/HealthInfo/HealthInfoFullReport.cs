using Galsanex.Platform.Application.Reporting.ReportDatasources.HealthInfo;

namespace Galsanex.Platform.Application.Reporting.ReportNew.HealthInfo
{
    /// <summary>
    /// Full health info of the selected students. Rows come from HealthInfoFullQuery.
    /// </summary>
    public class HealthInfoFullReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new HealthInfoFullQuery(); } }

        public HealthInfoFullReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
