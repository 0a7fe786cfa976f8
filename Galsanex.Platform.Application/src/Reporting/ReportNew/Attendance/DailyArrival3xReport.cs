namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// The daily arrival sheet, three across. Same datasource and parameters as DailyArrivalReport.
    /// </summary>
    public class DailyArrival3xReport : DailyArrivalReport
    {
    }
}
