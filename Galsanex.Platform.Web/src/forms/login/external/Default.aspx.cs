/*
 * External sign-in entry page. After TryRedirect, the scripts and the title, a logged-in user has
 * the requested service and page cached under their user ID and is sent on to do_jwt.aspx; anyone
 * else simply gets this page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;

using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.forms.login.external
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

			string external_service = Page.Request.QueryString["external_service"];
			// Encoded because do_jwt appends this value after "&return_to=" in the support sign-in
			// URL.
			string requested_page = HttpUtility.UrlEncode(Page.Request.QueryString["requested_page"]);

			User user = Galsanex.Platform.Application.User.App.GetLoggedIn();
			if (user != null)
			{
				
				ContextCacheHelper.Add(user.UserID, "external_service", external_service, 60);

				ContextCacheHelper.Add(user.UserID, "requested_page", requested_page, 60);

				Code.Cookies.SetupCookies();

                // do_jwt.aspx reads both cache entries back under this user ID, so they must be
                // stored before the redirect.
                Response.Redirect("do_jwt.aspx");
			}
		}

		protected string GetDisplayName()
		{
			return Galsanex.Platform.Application.User.App.GetLoggedInDisplayName();
		}
	}
}
