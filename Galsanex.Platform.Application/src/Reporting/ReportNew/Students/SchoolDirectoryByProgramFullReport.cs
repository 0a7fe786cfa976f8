using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Full school directory by program, with relatives. Rows come from ByProgramFullQuery.
    /// </summary>
    public class SchoolDirectoryByProgramFullReport : TermAndProgramPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new ByProgramFullQuery(); } }
    }
}
