/*
 * Embedded lead inquiry page: each load calls TryRedirect, registers and attaches the framework
 * scripts, then attaches meta and a title of the system name followed by " Online Inquiry".
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;

namespace Galsanex.Platform.Web.forms.embed.leadinquiry
{
    public partial class _default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

            string titleText = RebrandingConfig.SystemName + " Online Inquiry";

            GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);
        }
    }
}
