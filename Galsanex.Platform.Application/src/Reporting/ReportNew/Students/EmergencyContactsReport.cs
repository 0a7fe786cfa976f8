using System.Linq;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Contacts;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Emergency contacts of the students. Rows come from EmergencyContactsQuery.
    /// </summary>
    public class EmergencyContactsReport : TermAndProgramPlainReport
    {
        public override IReportDatasource ReportDatasource { get { return new EmergencyContactsQuery(); } }

        public EmergencyContactsReport()
        {
            // What of each student's health info to add (EmergencyContactsQuery.Parameters).
            foreach (var name in new[] { "DisplayPhysicianInformation", "DisplayReleasesAndPermissions", "DisplayAllergies" })
                Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter { Name = name, Visible = false, Type = typeof(bool) });
            // The entry's own contact fields are its first row's, a contact that Contacts lists with the others: it prints its student's.
            foreach (var label in Bands[DevExpress.XtraReports.UI.BandKind.Detail].Controls) label.Visible = new[] { "lblStudent", "lblProgram", "lblTerm" }.Any(label.Name.StartsWith);
            // Each contact's Providers, Permissions and Conditions are its student's, which the entry's own lists print.
            foreach (var list in Bands.OfType<DevExpress.XtraReports.UI.DetailReportBand>().Single(b => b.DataMember == "Contacts").Bands.OfType<DevExpress.XtraReports.UI.DetailReportBand>()) list.Visible = false;
        }
    }
}
