/*
 * Builds the email-invitation signup page. PreInit switches to the client master page when that
 * file exists. Page_Load runs the client redirect check, attaches the multi-select scripts and
 * titles the page with the configured system name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Scripts;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Web.forms.account.register.id
{
    public class Default : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Literal OurTitle;
        protected System.Web.UI.WebControls.Literal OurPageHeader;

        protected void Page_Load(object sender, EventArgs e)
        {
            Galsanex.Common.Lib.ClientSettings.TryRedirect(Request, Response);
            GalsanexScriptManager.Require(ScriptLibraries.MultiSelect);
            GalsanexScriptManager.AttachScripts(this.Page);

            OurTitle.Text = RebrandingConfig.SystemName + " Signup Form (email invitation)";
            OurPageHeader.Text = RebrandingConfig.SystemName + " Signup Form (email invitation)";
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // The master page can only be changed in PreInit; setting MasterPageFile later throws,
            // so this check cannot move into Page_Load.
            if (System.IO.File.Exists(Server.MapPath("~/client-assets/templates/Client_Template.Master")))
            {
                this.MasterPageFile = "~/client-assets/templates/Client_Template.Master";
            }
        }
    }
}
