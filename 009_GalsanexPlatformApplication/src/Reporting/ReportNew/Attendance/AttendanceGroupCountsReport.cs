using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Counts of arrivals per attendance status group. Rows come from ByAttendanceStatusGroupCountQuery.
    /// </summary>
    public class AttendanceGroupCountsReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByAttendanceStatusGroupCountQuery(); } }

        public AttendanceGroupCountsReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
