/*
 * Portal page: each load calls TryRedirect, registers the framework scripts with jQuery and
 * attaches them, sets the portal title and meta, then calls Cookies.SetupCookies for every
 * visitor.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using Galsanex.Platform.Web.Code;

namespace Galsanex.Platform.Web.portal
{
	public partial class Default : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFrameworkWithJQuery);

			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Portal - Integrated Student Information System - " + RebrandingConfig.MarketingUrl;

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);

			Cookies.SetupCookies();
		}
	}
}
