/*
 * Builds a report that creates a new EmployeeDirectoryQuery each time its datasource is read and
 * applies the shared plain detail layout once, when constructed.
 */
using Galsanex.Platform.Application.Reporting.ReportDatasources.Employees;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Employees
{
    /// <summary>
    /// Employee directory. Rows come from EmployeeDirectoryQuery.
    /// </summary>
    public class EmployeeDirectoryReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new EmployeeDirectoryQuery(); } }

        public EmployeeDirectoryReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
