/*
 * Exercises Report Viewer's screens through the framework handler as a signed-in administrator.
 * AsAdministrator installs a fake HttpContext for the user admin around a delegate, and Post sends
 * one JSON-valued query pair to GalsanexFrameworkHandler and returns what it wrote. One test saves
 * a designer layout under a newly issued id and expects the report selector to list it. The other
 * tests read report parameter metadata and expect record ids to be chosen from pick lists, not
 * typed into boxes.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.Employees;
using Galsanex.Platform.Application.Reporting.ReportNew.Students;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>
    /// Report Viewer as the framework handler serves it to the signed-in administrator: a report's
    /// form (DevExpressReportChooser), and a layout the designer saved listed among the reports.
    /// </summary>
    public class ReportFormTests
    {
        /// <summary>
        /// Sets the application path and virtual path in the AppDomain once, before any test builds
        /// an HttpContext.
        /// </summary>
        static ReportFormTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Runs action with HttpContext.Current set to a handler request carrying query; the
        /// finally clears Current even when action throws, so a later test never inherits this
        /// context.
        /// </summary>
        static T AsAdministrator<T>(string query, Func<HttpContext, T> action)
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", query), new HttpResponse(new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { return action(context); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>A request to the framework handler, as Report Viewer's scripts send it.</summary>
        static string Post(string key, object value)
        {
            var output = new StringWriter();
            // The query is a single pair: for example key "view" and new { View = "X" } give
            // view=%7b%22View%22%3a%22X%22%7d.
            var query = key + "=" + HttpUtility.UrlEncode(new JavaScriptSerializer().Serialize(value));
            return AsAdministrator(query, context =>
            {
                // A second context shares the request and user but writes into output, so the
                // handler's answer comes back as a string; AsAdministrator's finally still clears
                // Current afterwards.
                var response = new HttpContext(context.Request, new HttpResponse(output)) { User = context.User };
                HttpContext.Current = response;
                new GalsanexFrameworkHandler().ProcessRequest(response);
                return output.ToString();
            });
        }

        [Fact]
        public void AReportsFormOpensAndTheDesignersSavedLayoutIsListedUnderItsReport()
        {
            var form = Post("view", new { View = typeof(DevExpressReportChooser).AssemblyQualifiedName });
            Assert.DoesNotContain("FailureMessage", form);
            Assert.Contains("\"STANDALONEFORM\"", form);

            // The designer's Save, opened from a report type with the new id of Edit New Copy's answer.
            var copy = Post("action", new { View = typeof(DevExpressReportViewerView).AssemblyQualifiedName, Command = "DEVEXPRESS", LayoutCommand = "DEVEXPRESSDESIGNER" });
            // Takes the first ReportID string in the JSON answer; the layout saved below is stored
            // under this id.
            var id = new Guid(System.Text.RegularExpressions.Regex.Match(copy, "\"ReportID\":\"([^\"]+)\"").Groups[1].Value);
            // Only the first eight hex digits of the id go into the title, as in "Staff list
            // 1a2b3c4d", so this run's entry differs from entries left by earlier runs.
            var title = "Staff list " + id.ToString("N").Substring(0, 8);
            AsAdministrator("", context =>
            {
                bool isCustom;
                Assert.Null(DevExpressReportHelper.LoadReport(null, out isCustom));
                var layout = new MemoryStream();
                // The built-in directory report's layout is written to memory, stored as the
                // layout of the new id, and the report row for that id is then retitled.
                DevExpressReportHelper.LoadReport(typeof(EmployeeDirectoryReport).GetFullName(), out isCustom).SaveLayout(layout);
                DevExpressReportHelper.SaveReportLayout(typeof(EmployeeDirectoryReport).GetFullName(), layout.ToArray(), id.ToString());
                var report = Report.App.Get(id);
                report.Title = title;
                return Report.App.Update(report).WasSuccessful;
            });

            var reports = Post("action", new { View = typeof(ReportSelectorView).AssemblyQualifiedName, Command = "MAIN" });
            // The selector must list the saved layout with its id as ReportType and its title
            // after "Custom: ".
            Assert.Contains("\"ReportType\":\"" + id + "\"", reports);
            Assert.Contains("Custom: " + title, reports);
        }

        [Fact]
        public void EmergencyContactsAsksForATermAndProgramFromTheirLists()
        {
            // Single fails when a key is missing or appears twice, so each pick list is checked on
            // exactly one parameter.
            var items = AsAdministrator("", context => Report.App.GetDevExpressReportParametersAsMetaDataItems(typeof(EmergencyContactsReport).GetFullName(), null));
            Assert.Equal(typeof(Term.TermPickList).GetFullName(), items.Single(x => x.Key == "TermID").PickListType);
            Assert.Equal(typeof(Program.ProgramPickList).GetFullName(), items.Single(x => x.Key == "ProgramID").PickListType);
            Assert.DoesNotContain(items, x => x.Key == "CampaignID");
        }

        [Fact]
        public void EveryListedReportAsksForItsRecordsFromLists()
        {
            // A box to type in for a record's ID (TermID, ProgramID, ...) that the report's datasource reads.
            var boxes = AsAdministrator("", context => new ReportsForCategoryPickList().GetAllReports().Where(r => !Guid.TryParse(r.Value, out _)).SelectMany(r =>
            {
                bool isCustom;
                // Reports whose value parses as a Guid were filtered out above. For each remaining
                // report, the type of its datasource's parameters object tells which keys it
                // reads; the type is null when there is no datasource, and then no parameter is
                // counted.
                var reads = ((DevExpressReportWrapper)DevExpressReportHelper.LoadReport(r.Value, out isCustom)).ReportDatasource?.GetParametersObject().GetType();
                // A parameter counts as a typed box when it is SHORT_TEXT with no pick list or
                // items and the datasource has a property of the same name whose type is Guid or
                // Guid?. For example, a Guid? TermID unwraps to Guid and yields "Report: TermID".
                return Report.App.GetDevExpressReportParametersAsMetaDataItems(r.Value, null)
                    .Where(x => x.Type == "SHORT_TEXT" && x.PickListType == null && x.PickListItems == null && reads?.GetProperty(x.Key) != null
                        && (Nullable.GetUnderlyingType(reads.GetProperty(x.Key).PropertyType) ?? reads.GetProperty(x.Key).PropertyType) == typeof(Guid))
                    .Select(x => r.Text + ": " + x.Key);
            }).ToList());
            // Each leftover entry names the report and the key, so a failure lists every box at
            // once.
            Assert.Empty(boxes);
        }

        [Fact]
        public void EveryDonationReportAsksForItsCampaignFundAppealAndSchoolYearFromLists()
        {
            // Besides the plain record keys, the Opposite variants must also come from lists.
            var records = new[] { "CampaignID", "DonationCampaignID", "FundID", "AppealID", "SuperTermID", "CampaignIDOpposite", "FundIDOpposite", "AppealIDOpposite" };
            var boxes = AsAdministrator("", context => DonationReports.GetDonationReportsFlat().SelectMany(r =>
                Report.App.GetDevExpressReportParametersAsMetaDataItems(r.Value, null)
                    .Where(x => records.Contains(x.Key) && x.PickListType == null && x.PickListItems == null)
                    .Select(x => r.Text + ": " + x.Key)).ToList());
            Assert.Empty(boxes);
        }
    }
}
