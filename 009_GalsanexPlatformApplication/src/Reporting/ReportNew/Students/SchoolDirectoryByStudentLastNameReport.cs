using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// School directory by household, sorted by last name. Rows come from ByLastnameQuery.
    /// </summary>
    public class SchoolDirectoryByStudentLastNameReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ByLastnameQuery(); } }

        public SchoolDirectoryByStudentLastNameReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
