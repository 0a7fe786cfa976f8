/*
 * Embedded calendar page: each load calls TryRedirect, registers and attaches the framework
 * scripts, then sets a title joining the system name, " Calendar - Integrated Student Information
 * System - " and the marketing address.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;

namespace Galsanex.Platform.Web.forms.embed.calendar
{
    public partial class Default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Calendar - Integrated Student Information System - " + RebrandingConfig.MarketingUrl;

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);
		}
    }
}
