namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// The daily arrival sheet by course, three across. Same datasource and parameters as DailyArrivalByCourseReport.
    /// </summary>
    public class DailyArrival3xByCourseReport : DailyArrivalByCourseReport
    {
    }
}
