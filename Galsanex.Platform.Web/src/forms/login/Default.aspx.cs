/*
 * Login page: each load calls TryRedirect, attaches the framework scripts with jQuery and sets the
 * admin title. For a logged-in user it caches the redirect query value under that user's ID, and
 * it sets up cookies for every visitor.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;

using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.forms.login
{
	public partial class _default : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFrameworkWithJQuery);

			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Admin - Integrated Student Information System - " + RebrandingConfig.MarketingUrl;

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);

			User user = Galsanex.Platform.Application.User.App.GetLoggedIn();
			if (user != null)
			{
				// QueryString yields null when no redirect parameter is sent, and that value is
				// passed on as is.
				ContextCacheHelper.Add(user.UserID, "RedirectUrl", Page.Request.QueryString["redirect"], 60);
			}

			Code.Cookies.SetupCookies();
		}
	}
}
