/*
 * Embedded registration page: each load calls TryRedirect, registers and attaches the framework
 * scripts, then adds meta and a title. For SystemName X the title is "X Portal - Integrated
 * Student Information System - " plus the marketing address.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System.Web.Configuration;
using Newtonsoft.Json.Linq;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
using Newtonsoft.Json;

namespace Galsanex.Platform.Web.forms.embed.account.register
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
