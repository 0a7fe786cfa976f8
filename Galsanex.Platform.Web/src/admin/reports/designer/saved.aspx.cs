/*
 * Loads the report named by the id in the query string, fills the title and public-flag controls
 * on first load, and on save writes the edited values back through Report.App.Update. The save
 * handler reads the report again by the same id rather than keeping it between requests, then
 * shows either the success or the error placeholder.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.UI;

using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.admin.reports.designer
{
    public partial class saved : System.Web.UI.Page
    {
        public string RedirectUrl { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included, so the page can always link back to the
            // designer for the same report.
            RedirectUrl = "/admin/reports/designer/?id=" + Request["id"];

            // Filling the controls only on the first load keeps a postback from overwriting the
            // user's edits before btnSave_Click reads them.
            if (!Page.IsPostBack)
            {

                //Getting the id of the Report we're editing
                var strId = Request["id"];
                // A missing id makes this constructor throw ArgumentNullException, and a malformed
                // one makes it throw FormatException.
                var objId = new Guid(strId);

                Report objReport = Report.App.Get(objId);
                // If no report matches the id, the title box and checkbox stay at their defaults.
                if (objReport != null)
                {
                    //Title
                    txtTitle.Text = objReport.Title;

                    //Is Public
                    txtIsPublic.Checked = objReport.IsPublic;
                }

            }

            


        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            //Get the updated info from the user
            var title = txtTitle.Text;
            var isPublic = txtIsPublic.Checked;

            //Update the report

            //Getting the id of the Report we're editing
            var strId = Request["id"];
            var objId = new Guid(strId);

            // The report is fetched again because only the control values survive the postback.
            Report objReport = Report.App.Get(objId);
            if (objReport != null)
            {

                objReport.Title = title;
                objReport.IsPublic = isPublic;

                var result = Report.App.Update(objReport);
                if (result.WasSuccessful)
                {
                    phSaveSuccess.Visible = true;
                    phSaveError.Visible = false;
                }
                else
                {
                    phSaveSuccess.Visible = false;
                    phSaveError.Visible = true;

                    string error = "";
                    // Joins the messages with ", " and puts the property code in front when there
                    // is one, e.g. "Title: Required, Save failed".
                    foreach (var x in result.ExceptionsWarningsAndFatals)
                    {
                        if (!string.IsNullOrEmpty(error)) error += ", ";
                        if(!string.IsNullOrEmpty(x.PropertyCode)) error += string.Format("{0}: {1}", x.PropertyCode, x.Message);
                        else error += x.Message;
                    }

                    //Show an error message to explain to the user
                    txtErrorMessage.Text = error;
                }

            }



        }

    }
}
