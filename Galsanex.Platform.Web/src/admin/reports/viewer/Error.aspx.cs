/*
 * Shows the report viewer's error page: it loads the jQuery no-conflict script and displays the
 * "msg" query value HTML-encoded, so any markup in it appears as plain text.
 */
using System;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;

namespace Galsanex.Platform.Web.admin.reports.viewer {
    public class Error : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal txtErrorMessage;

        protected void Page_Load(object sender, EventArgs e) {
            GalsanexScriptManager.Require(ScriptLibraries.JqueryNoConflict);
            GalsanexScriptManager.AttachScripts(this.Page);
            this.txtErrorMessage.Text = System.Web.HttpUtility.HtmlEncode(Request.QueryString["msg"]);
        }
    }
}
