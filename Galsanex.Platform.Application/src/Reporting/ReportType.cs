namespace Galsanex.Platform.Application.Reporting
{
    /// <summary>
    /// Document type codes a report's output is filed under; the name is the code.
    /// </summary>
    public enum ReportType
    {
        TRANSCRIPTREPORT,
        STUDENTREPORT,
    }
}
