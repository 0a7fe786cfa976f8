/*
 * Hosts a DevExpress report designer page. On the first request it opens the report found by the
 * "id" request value, and falls back to the "reportName" query value when that lookup returns
 * null. When the designer saves, the layout is stored under a report name and id, and the client
 * is then redirected on callback to a saved page carrying the id.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Web;
using Galsanex.Common.Lib;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Web.admin.reports.designer {
    public class Default : System.Web.UI.Page {
        private string reportName;
        private string redirectUrl;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ASPxReportDesigner reportDesigner;

        protected void Page_Init(object sender, EventArgs e) {

            // Read on every init, postbacks included, while the report is opened only on the first
            // request.
            reportName = Request.QueryString["reportName"]; //It'll be the unique ID of the report instance.

            if (!IsPostBack) {
                bool isHousedInDB;
                //These reports need to be concrete instances of DevExpressReportWrapper.

                string reportID = Request["id"]; 
                // The first lookup uses the "id" request value; the reportName lookup runs only if
                // this returns null.
                XtraReport report = DevExpressReportHelper.LoadReport(reportID, out isHousedInDB);
                if (report == null) { report = DevExpressReportHelper.LoadReport(reportName, out isHousedInDB); }

                this.reportDesigner.OpenReport(report);
            }
            
            
            // Set on every request, so the designer's required client libraries are embedded
            // whether or not this is a postback.
            ASPxWebControl.GlobalEmbedRequiredClientLibraries = true;
        }

        protected void reportDesigner_SaveReportLayout(object sender, SaveReportLayoutEventArgs e) {
            string reportID = Request["id"]; 

            reportName = Request.QueryString["reportName"];

            try {
                // A reportName that parses as a Guid replaces reportID in normalized form, e.g.
                // "{0A1B...}" becomes "0a1b..."; when parsing throws, including for a null name,
                // reportID keeps the "id" request value.
                Guid reportAsGuid = new Guid(reportName);
                reportID = reportAsGuid.ToString();
            }
            catch(Exception ex) {
            }

            // With no report name, the id also serves as the name, so SaveReportLayout receives
            // the same value twice.
            if (string.IsNullOrEmpty(reportName)) {
                reportName = reportID;
            }

            DevExpressReportHelper.SaveReportLayout(reportName, e.ReportLayout, reportID);
            // The save runs inside a designer callback, so the redirect is issued through the
            // callback.
            ASPxWebControl.RedirectOnCallback("/admin/reports/designer/saved.aspx?id=" + reportID);
        }

        private static bool IsRelativeUrl(string url) {
            Uri result = null;
            return Uri.TryCreate(url, UriKind.Relative, out result);
        }
    }
}
