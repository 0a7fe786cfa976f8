using Galsanex.Platform.Application.Reporting.ReportDatasources.CoreRequirements;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Core requirements by student. Rows come from CoreRequirementsQuery.
    /// </summary>
    public class CoreRequirementsReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new CoreRequirementsQuery(); } }

        public CoreRequirementsReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
