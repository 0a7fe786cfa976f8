namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// The daily arrival sheet with time and signature boxes. Same datasource and parameters as DailyArrivalReport.
    /// </summary>
    public class DailyArrival3xForAftercareReport : DailyArrivalReport
    {
    }
}
