/*
 * Narrow master page shell. Each load calls TryRedirect, attaches the framework scripts and sets
 * the title. A literal with ID OurTitle in the title placeholder is preferred over the branded
 * default. The client name label and the logo link are then filled from client settings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;

namespace Galsanex.Platform.Web.Templates
{
	public partial class JalmeVo_Template_Narrow : System.Web.UI.MasterPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			Literal titleLiteral = cntTitle.FindControl("OurTitle") as Literal;

			string defaultTitle = RebrandingConfig.SystemName + " - Integrated Student Information System - " + RebrandingConfig.MarketingUrl;

			// With SystemName X and MarketingUrl y.example, the default reads "X - Integrated
			// Student Information System - y.example".
			string titleText = titleLiteral != null ? titleLiteral.Text : defaultTitle;

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);

			string company_name = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();
            string public_website_url = Galsanex.Platform.Application.ClientSettings.PublicWebsiteUrl.GetValue();

			if (string.IsNullOrEmpty(company_name))
			{
				lblClientName.Visible = false;
			}
			else
			{
				lblClientName.Text = company_name;
			}

			if (!string.IsNullOrEmpty(public_website_url))
			{
				hypClientImage.NavigateUrl = Galsanex.Platform.Application.ClientSettings.PublicWebsiteUrl.GetValue();
			}

		}
	}
}
