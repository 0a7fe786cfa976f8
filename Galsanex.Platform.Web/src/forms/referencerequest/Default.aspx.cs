/*
 * Reference request page: PreInit uses the client master page when its file exists. Each load
 * calls TryRedirect, attaches the framework scripts, and fills the title and header literals.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;
using System.IO;
using System.Web.UI;

namespace Galsanex.Platform.Web.forms.referencerequest
{
	public partial class Default : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			OurTitle.Text = RebrandingConfig.SystemName + " Online Reference Request";
			OurPageHeader.Text = "Online Reference Request";
		}

		/// <summary>
		/// MasterPageFile may only be set in PreInit; the client master page is used only when its
		/// file exists under client-assets.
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
