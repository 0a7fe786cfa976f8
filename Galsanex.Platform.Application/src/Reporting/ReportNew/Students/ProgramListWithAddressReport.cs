using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// School directory by program, with each family's address. Rows come from ByTermThenProgramQuery.
    /// </summary>
    public class ProgramListWithAddressReport : TermAndProgramPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new ByTermThenProgramQuery(); } }
    }
}
