/*
 * On each load, the account page passes its request and response to ClientSettings.TryRedirect,
 * requires the MultiSelect and framework script libraries, attaches them to the page, then sets
 * the meta and title text from rebranding settings.
 */
using System;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Common.Scripts;

namespace Galsanex.Platform.Web.forms.account
{
    public class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Galsanex.Common.Lib.ClientSettings.TryRedirect(Request, Response); GalsanexScriptManager.Require(ScriptLibraries.MultiSelect);
            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
            GalsanexScriptManager.AttachScripts(this.Page);

            // Example: system name "X" and marketing URL "x.example" give "X Portal - Integrated
            // Student Information System - x.example".
            string meta = Galsanex.Common.Lib.RebrandingConfig.SystemName+" Portal - Integrated Student Information System - " + Galsanex.Common.Lib.RebrandingConfig.MarketingUrl;
            GalsanexScriptManager.AttachMetaAndTitle(this.Page, meta);
        }
    }
}
