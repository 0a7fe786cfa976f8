/*
 * Inquiry page: PreInit swaps in the client master page when its file exists on disk. Each load
 * then calls TryRedirect and attaches the framework scripts.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;
using System.IO;
using System.Web.UI;

namespace Galsanex.Platform.Web.forms.inquiry
{
	public partial class Default : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
            GalsanexScriptManager.AttachScripts(this.Page);
		}

		/// <summary>
		/// This has to be PreInit, the last stage at which MasterPageFile may be assigned.
		/// </summary>
		protected void Page_PreInit(object sender, EventArgs e)
		{
			if (File.Exists(Server.MapPath("~/client-assets/templates/Client_Template.Master")))
			{
				this.MasterPageFile = "~/client-assets/templates/Client_Template.Master";
			}
		}
	}
}
