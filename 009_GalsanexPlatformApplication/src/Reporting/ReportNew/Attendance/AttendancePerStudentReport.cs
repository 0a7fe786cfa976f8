using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Attendance detail per student, one row per student and month. Rows come from ByStudentAndMonthQuery.
    /// </summary>
    public class AttendancePerStudentReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByStudentAndMonthQuery(); } }

        public AttendancePerStudentReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
