/*
 * Embedded inquiry page: each load calls TryRedirect, then registers and attaches the framework
 * scripts; no title or meta is set in this code.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;

namespace Galsanex.Platform.Web.forms.embed.inquiry
{
    public partial class Default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);
        }
    }
}
