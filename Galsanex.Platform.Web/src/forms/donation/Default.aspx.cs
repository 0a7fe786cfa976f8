/*
 * Donation page that can switch to a client master page. It sets its title and header literals and
 * turns the route's title value into a donation template ID.
 */
using Galsanex.Common.Lib;
using System;
using System.Web;
using System.IO;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.forms.donation
{
    public partial class Default : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			ClientSettings.TryRedirect(this.Request, this.Response);

			OurTitle.Text = RebrandingConfig.SystemName + " Online Donation";
			OurPageHeader.Text = "Make An Online Donation";
		}

		/// <summary>
		/// MasterPageFile may only be set in PreInit or earlier; if the file is absent, the master
		/// page named in the markup stays.
		/// </summary>
		protected void Page_PreInit(object sender, EventArgs e)
		{
			if (File.Exists(Server.MapPath("~/client-assets/templates/Client_Template.Master")))
			{
				this.MasterPageFile = "~/client-assets/templates/Client_Template.Master";
			}
		}

		public string DonationTemplateDisplay
		{
			get
			{
				object template_titleObject = this.Page.RouteData.Values["title"];
				string template_title = template_titleObject as string;
				if (!string.IsNullOrEmpty(template_title))
				{
					DonationTemplate selectedTemplate = DonationTemplate.App.Get(template_title);
					if (selectedTemplate != null) return selectedTemplate.DonationTemplateID.ToString();
				}

				// A missing or non-string title, or one with no matching template, yields the text
				// "null"; a template with ID 42 yields "42".
				return "null";
			}
			set
			{
			}
		}
	}
}
