namespace Galsanex.Platform.Application.Reporting.ReportNew.StudentIdentification
{
    /// <summary>
    /// Student identification cards for Avery 5361 sheets. Same datasource and parameters as StudentIdentificationCardReport.
    /// </summary>
    public class StudentIdentificationCardReportAvery5361 : StudentIdentificationCardReport
    {
    }
}
