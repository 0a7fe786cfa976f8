using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// School directory by household, sorted by last name. Rows come from ByLastnameQuery.
    /// </summary>
    public class SchoolDirectoryByStudentLastNameReport : TermAndProgramPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new ByLastnameQuery(); } }

        public SchoolDirectoryByStudentLastNameReport()
        {
            // Every phone of each guardian, or the primary one (ByLastnameQuery reads it).
            Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter { Name = "ShowAllPhones", Visible = false, Type = typeof(bool) });
        }
    }
}
