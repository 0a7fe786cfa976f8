namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// The daily arrival sheet by course for one week. Same datasource and parameters as DailyArrivalByCourseReport.
    /// </summary>
    public class DailyArrivalWeeklyByCourseReport : DailyArrivalByCourseReport
    {
    }
}
