/*
 * Embedded password reset page: on each load it calls TryRedirect, registers and attaches the
 * framework scripts, and sets the title to the system name followed by " Password Reset".
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;

namespace Galsanex.Platform.Web.forms.embed.account.reset
{
    public partial class Default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Password Reset";

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);
        }
    }
}
