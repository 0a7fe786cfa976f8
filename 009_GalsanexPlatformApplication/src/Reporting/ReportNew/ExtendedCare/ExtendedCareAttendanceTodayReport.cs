using Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare;

namespace Galsanex.Platform.Application.Reporting.ReportNew.ExtendedCare
{
    /// <summary>
    /// Extended care attendance for today. Rows come from ExtendedCareAttendanceTodayDatasource.
    /// </summary>
    public class ExtendedCareAttendanceTodayReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ExtendedCareAttendanceTodayDatasource(); } }

        public ExtendedCareAttendanceTodayReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
