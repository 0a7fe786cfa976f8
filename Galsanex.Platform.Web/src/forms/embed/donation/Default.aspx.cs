/*
 * Embedded donation page: each load calls TryRedirect, attaches the framework scripts and titles
 * the page with the system name plus " Online Donation". A property maps the route's title value
 * to a donation template ID.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using System;
using System.Web;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.forms.embed.donation
{
    public partial class Default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

            GalsanexScriptManager.Require(ScriptLibraries.GalsanexFramework);
			GalsanexScriptManager.AttachScripts(this.Page);

			string titleText = RebrandingConfig.SystemName + " Online Donation";

			GalsanexScriptManager.AttachMetaAndTitle(this.Page, titleText);
		}

		public string DonationTemplateDisplay
		{
			get {
				object template_titleObject = this.Page.RouteData.Values["title"];
				string template_title = template_titleObject as string;
				if (!string.IsNullOrEmpty(template_title))
				{
					DonationTemplate selectedTemplate = DonationTemplate.App.Get(template_title);
					if (selectedTemplate != null) return selectedTemplate.DonationTemplateID.ToString();
				}

				// Returns the text "null" rather than a null reference when the route title is
				// missing, is not a string, or matches no template. The empty setter discards any
				// assignment.
				return "null";
			}
			set { }
		}
	}
}
