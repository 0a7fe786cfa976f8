/*
 * Lead inquiry page: PreInit switches to the client master page if its file exists. Each load
 * calls TryRedirect, attaches the framework scripts, and fills the title and header literals.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;
using System.IO;
using System.Web.UI;

namespace Galsanex.Platform.Web.forms.leadinquiry
{
	public partial class Default : Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			OurTitle.Text = RebrandingConfig.SystemName + " Online Inquiry";
			OurPageHeader.Text = "Online Inquiry";
		}

		protected void Page_PreInit(object sender, EventArgs e)
		{
			if (File.Exists(Server.MapPath("~/client-assets/templates/Client_Template.Master")))
			{
				// Without the file, the master page named in the markup stays in use.
				this.MasterPageFile = "~/client-assets/templates/Client_Template.Master";
			}
		}
	}
}
