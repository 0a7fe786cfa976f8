using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Daily arrival sheet with the students of each course. Rows come from ByProgramAndTermStudentOnlyByCourseQuery,
    /// asked for as the monthly sheet by course (DailyArrivalMonthlyByCourseReport) asks for them.
    /// </summary>
    public class DailyArrivalByCourseReport : PlainReportLike<DailyArrivalMonthlyByCourseReport>
    {
        public override IReportDatasource ReportDatasource { get { return new ByProgramAndTermStudentOnlyByCourseQuery(); } }
    }
}
