using Galsanex.Platform.Application.Reporting.ReportDatasources.Courses;
using Galsanex.Platform.Application.Reporting.ReportNew.Transcripts;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Course schedule by student. Rows come from CourseScheduleQuery, whose term, program and
    /// student are asked for as the transcripts (TranscriptsReport) ask for them.
    /// </summary>
    public class CourseScheduleReport : PlainReportLike<TranscriptsReport>
    {
        public override IReportDatasource ReportDatasource { get { return new CourseScheduleQuery(); } }
    }
}
