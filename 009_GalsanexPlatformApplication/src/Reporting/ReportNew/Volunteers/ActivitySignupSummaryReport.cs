using Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Volunteers
{
    /// <summary>
    /// Summary of volunteer activity signups. Rows come from ActivitySignupSummaryReportDatasource.
    /// </summary>
    public class ActivitySignupSummaryReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ActivitySignupSummaryReportDatasource(); } }

        public ActivitySignupSummaryReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
