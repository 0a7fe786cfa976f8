using Galsanex.Platform.Application.Reporting.ReportDatasources.Contacts;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Emergency contacts of the students. Rows come from EmergencyContactsQuery.
    /// </summary>
    public class EmergencyContactsReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new EmergencyContactsQuery(); } }

        public EmergencyContactsReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
