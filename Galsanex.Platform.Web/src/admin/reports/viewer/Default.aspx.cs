/*
 * Shows a DevExpress report chosen by a ticket. On the first load the ticket parameters give the
 * report type, optional query modifiers and filters, and a prepared report wrapper is handed to
 * the document viewer and cached for the user. The viewer's cache events store and restore the
 * generated document under the user's ID and the ticket value. Errors are sent to an error page,
 * and requests flagged as coming from the designer are redirected to a cleaned URL before loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Common.Lib.Linq;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Web;
using DevExpress.XtraReports.Web;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Web.admin.reports.viewer {
    public class Default : System.Web.UI.Page {
        protected ASPxDocumentViewer documentViewer;

        public void Page_Load(object sender, EventArgs e) {

            if (this.Page.IsPostBack) { return; }

                Guid ticket = new Guid(Request["ticket"]);

                // The ticket is redeemed without being removed, and a null result means it has
                // expired or is invalid.
                ParameterDictionary pd = Galsanex.Common.Lib.Tickets.TicketOffice.Redeem(ticket, IgnoreUser: false, DontRemoveTicket: true);
                if (pd == null) { throw new Exception("Sorry, your ticket has expired or was invalid."); }

                // "Report" is tried first, then "ReportType"; if neither is present the page
                // cannot choose a report and throws.
                string reportType = pd.GetValueOr("Report", pd.GetValueOr("ReportType", (string)null));
                if (reportType == null) { throw new Exception("Unable to derive a report type."); }

                QueryModifier criteria = null;
                var modifiers = pd.GetValueOr("Modifiers", (QueryModifierConfiguration)null);
                if (modifiers != null) {
                    // Query modifiers are only converted into criteria when the ticket carries
                    // them, and the view adjustment below also needs both criteria and a FromView
                    // string.
                    criteria = modifiers.GetModifierTokenFrom();


                    if (criteria != null) {
                        string fromView = pd.GetValueOr("FromView", (string)null);
                        if (!string.IsNullOrEmpty(fromView)) {
                            ViewConfiguration viewConfiguration = null;
                            StateConfiguration stateConfiguration = null;
                            LayoutConfiguration layoutConfiguration = null;
                            // The serialized view string is split into its view, state and layout
                            // parts, and the view and layout parts are used to adjust the
                            // searches.
                            ViewConfiguration.ParseFromView(fromView, out viewConfiguration, out stateConfiguration, out layoutConfiguration);

                            criteria = ActionRequestConfiguration.AdjustSearches(modifiers, criteria, viewConfiguration, layoutConfiguration);
                            criteria.Paging = null; //no use for paging for a rport
                        }
                    }

                }

                // When there is no nested ReportParameters dictionary the ticket dictionary itself
                // is used, so the filters merged below are then written into pd.
                ParameterDictionary reportParameters = pd.GetValueOr<ParameterDictionary>("ReportParameters", pd);
                var filters = Galsanex.Platform.Application.Views.DevExpressReportChooser.AttachFilters(pd);
                reportParameters.ApplyDictionary(filters);

                // A null result covers both an unknown report type and a type that does not extend
                // DevExpressReportWrapper.
                DevExpressReportWrapper drw = DevExpressReportHelper.SetupAndPrepareReportForRun(reportType, reportParameters);

                if (drw == null) {
                    throw new Exception("The report type could not be found, OR it does not extend DevExpressReportWrapper. (" + reportType + ")");
                }

                // Bulk candidates from the ticket are only copied in when the prepared wrapper has
                // none of its own.
                if (pd.ContainsKey("BulkCandidates") && drw.BulkActionCandidates == null) {
                    drw.BulkActionCandidates = pd.GetValueOr("BulkCandidates", (List<ParameterDictionary>)null);
                }

                // Turning off RequestParameters stops the viewer from asking the user for
                // parameter values, since they were already filled in from the ticket.
                drw.RequestParameters = false;

                this.documentViewer.Report = drw;
                this.documentViewer.SettingsLoadingPanel.Text = "Welcome!";
                this.documentViewer.LoadingPanelImage.Url = "https://assets.example/themes/images/loading.gif";

                var user = Galsanex.Platform.Application.User.App.GetLoggedIn();
                if (user != null) {
                    // The prepared report is cached for 60 under the ticket plus "__Report", a
                    // different key from the generated document cached below under the bare
                    // ticket.
                    ContextCacheHelper.Add(user.UserID, ticket + "__Report", drw, 60);
                }
        }

        protected override void OnError(EventArgs e) {
            Exception ex = Server.GetLastError();
            // The error is cleared before redirecting so that the error page below takes over from
            // the default error handling, with the message URL encoded into the query string.
            Server.ClearError();
            Response.Redirect("Error.aspx?msg=" + Server.UrlEncode(ex.Message));
        }

        protected void Page_Init(object sender, EventArgs e) {
            if (!IsPostBack && string.Equals(Request["fromDesigner"], bool.TrueString, StringComparison.OrdinalIgnoreCase)) {
                // Removes the application path prefix from the raw URL, so the rest can be cleaned
                // and sent again as an application relative path.
                string path = Request.RawUrl.Substring(Request.ApplicationPath.Length);
                path = DevExpressReportHelper.CleanUrl(path, false);
                Response.Redirect("~/" + path);
            }
        }

        protected void DocumentViewer_CacheReportDocument(object sender, CacheReportDocumentEventArgs e) {
            string ticket = Request["ticket"];
            var user = Galsanex.Platform.Application.User.App.GetLoggedIn();
            if (user != null) {
                // The generated document is kept per user and ticket, and when nobody is logged in
                // nothing is cached.
                ContextCacheHelper.Add(user.UserID, ticket, e.SaveDocumentToMemoryStream(), 60);
            }
        }

        protected void DocumentViewer_RestoreReportDocumentFromCache(object sender, RestoreReportDocumentFromCacheEventArgs e) {
            string ticket = Request["ticket"];
            var user = Galsanex.Platform.Application.User.App.GetLoggedIn();
            if (user != null) {
                // A missing or non-stream cache entry leaves e untouched, so no document is
                // restored from the cache.
                Stream stream = ContextCacheHelper.Get(user.UserID, ticket) as Stream;
                if (stream != null) e.RestoreDocumentFromStream(stream);
            }
        }

        protected void documentViewer_CustomizeParameterEditors(object sender, CustomizeParameterEditorsEventArgs e) {
        }
    }
}
