using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Daily arrival sheet with the students of each course. Rows come from ByProgramAndTermStudentOnlyByCourseQuery.
    /// </summary>
    public class DailyArrivalByCourseReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByProgramAndTermStudentOnlyByCourseQuery(); } }

        public DailyArrivalByCourseReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
