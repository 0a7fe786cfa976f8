/*
 * Portal landing page: each load calls TryRedirect and attaches the framework scripts. It then
 * sets a title such as "X Portal - Integrated Student Information System - " plus the marketing
 * address, when SystemName is X.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;

namespace Galsanex.Platform.Web.forms
{
	public partial class Default : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);

			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Portal - Integrated Student Information System - " + RebrandingConfig.MarketingUrl;

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);
		}
	}
}
