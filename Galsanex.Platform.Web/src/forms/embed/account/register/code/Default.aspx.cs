/*
 * Embedded signup page for users with a code: each load calls TryRedirect, registers then attaches
 * the framework scripts, and titles the page with the system name plus " Signup Form (with code)".
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;

namespace Galsanex.Platform.Web.forms.embed.account.register.code
{
    public partial class Default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Signup Form (with code)";

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);
		}
    }
}
