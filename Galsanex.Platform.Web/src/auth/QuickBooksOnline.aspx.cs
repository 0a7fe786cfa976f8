/*
 * Handles the QuickBooks Online authorization callback. When a code is present and the state
 * equals the QBO.state cookie, it stores the code and realm id in session, passes them to
 * AuthHelper.GetAuthTokensAsync and writes a script that sets returnValue and closes the window.
 * Otherwise it writes an error heading.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;

namespace Galsanex.Platform.Web.auth
{
    public class QuickBooksOnline : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataGrid dgGrid;

        protected void Page_Load(object sender, EventArgs e)
        {
            string state = Request.QueryString["state"];
            string code = Request.QueryString["code"] ?? "";

            // A missing cookie yields null through ?., which never equals the non-empty state, so
            // the request is refused.
            if(!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(state) && state == Request.Cookies["QBO.state"]?.Value)
            {
                // A callback without a realmId is stored and passed on as "none".
                var realmId = Request.QueryString["realmId"] ?? "none";

                Session["QBO.code"] = code;
                Session["QBO.realmId"] = realmId;
                AuthHelper.GetAuthTokensAsync(code, realmId);
                Response.Write("<script type='text/javascript'>\r\n                                window.returnValue = true;\r\n                                window.close();\r\n                                </script>");
            }
            else
            {
                Response.Write("<h2>INVALID! TRY AGAIN</h2>");
            }
        }
    }
}
