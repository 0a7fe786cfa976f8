namespace Galsanex.Platform.Application.Reporting.ReportNew.Transcripts
{
    /// <summary>
    /// Full transcripts in two columns. Same datasource and parameters as TranscriptsReport.
    /// </summary>
    public class TranscriptsTwoColumnReport : TranscriptsReport
    {
    }
}
