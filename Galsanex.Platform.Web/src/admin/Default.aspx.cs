/*
 * Sets up the admin start page on each load: a possible client redirect, the grid and admin script
 * libraries, the branded page title and the cookies, and it gives the markup the display name of
 * the logged-in user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.admin
{
    public partial class Default : System.Web.UI.Page
	{

        protected void Page_Load(object sender, EventArgs e)
        {

            // This runs before anything is attached to the page, so a client that gets redirected
            // never has scripts or a title registered.
            ClientSettings.TryRedirect(Request, Response);
            GalsanexScriptManager.Require(ScriptLibraries.Grid);
            GalsanexScriptManager.Require(ScriptLibraries.GalsanexJqueryFrameworkForAdmin);
            GalsanexScriptManager.AttachScripts(Page);
            // The title is built from the rebranding settings, so the system name and marketing
            // URL come from configuration rather than from this page.
            string title = RebrandingConfig.SystemName + " Admin - Integrated Student Information System - " + RebrandingConfig.MarketingUrl;

            GalsanexScriptManager.AttachMetaAndTitle(Page, title);
            Galsanex.Platform.Web.Code.Cookies.SetupCookies();

		}
		
		protected string GetDisplayName()
		{
			return Galsanex.Platform.Application.User.App.GetLoggedInDisplayName();
		}

    }
}
