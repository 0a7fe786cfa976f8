using Galsanex.Platform.Application.Reporting.ReportDatasources.Courses;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Course schedule by student. Rows come from CourseScheduleQuery.
    /// </summary>
    public class CourseScheduleReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new CourseScheduleQuery(); } }

        public CourseScheduleReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
