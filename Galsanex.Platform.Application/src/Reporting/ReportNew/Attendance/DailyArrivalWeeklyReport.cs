namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// The daily arrival sheet for one week. Same datasource and parameters as DailyArrivalReport.
    /// </summary>
    public class DailyArrivalWeeklyReport : DailyArrivalReport
    {
    }
}
