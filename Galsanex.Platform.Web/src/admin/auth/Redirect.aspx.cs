/*
 * Starts an OAuth2 sign-in for a named provider. It builds a pipe-separated state string recording
 * where the user came from, then redirects to that provider's login link.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using OAuth2;
using OAuth2.Client;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Web.admin.auth
{
    public partial class Redirect : System.Web.UI.Page
	{

		protected void Page_Load(object sender, EventArgs e)
		{
            string providername = Request["provider"];
            // With no provider parameter the page returns without redirecting.
            if (string.IsNullOrEmpty(providername))
                return;
            string attach = Request["attach"];
            var cameFromUri = Request.UrlReferrer;
            var tree = new AuthorizationRoot();
            IClient client = tree.Clients.Where(x => x.Name == providername).FirstOrDefault();
            string ticketid = Request["ticketid"];


            // The referrer picks the location: no referrer or no "admin" gives "portal", and
            // "admin" gives "admin". A referrer containing "isleads" then overrides this to
            // "admissions", and any attach value overrides everything to "attach".
            string location = (cameFromUri == null ? "portal" : cameFromUri.OriginalString.Contains("admin") ? "admin" : "portal");
            //Check to see if this authorization was fired while the portal contact is viewing the admissions app in ISLeads..
            if (cameFromUri != null && cameFromUri.OriginalString.Contains("isleads"))
                location = "admissions";
            if (!string.IsNullOrEmpty(attach))
                location = "attach";

            string returnUrl = cameFromUri?.OriginalString;
            returnUrl = returnUrl?.Replace("&isleads=true", "");
             
            // For example, provider=google, location=admin and returnurl=X produce
            // "provider=google|location=admin|returnurl=X". With no referrer, returnurl is left
            // empty. ticketid and attach are appended only when present.
            var state = $"provider={providername}|location={location}|returnurl={returnUrl}";
            if (!string.IsNullOrEmpty(ticketid))
                state += "|ticketid=" + ticketid;
            if (!string.IsNullOrEmpty(attach))
            {                
                // The attach entry carries the current user id only when one is available.
                // Otherwise the state gets no attach entry even though location is "attach".
                var userId = PermissionHelper.CurrentUserID;
                if (userId != null)
                {//active user is admin..
                    state += "|attach=" + userId.Value.ToString();
                }
            }
            

            var uri = client.GetLoginLinkUri(state);
            Response.Redirect(uri);

        }
	}
}
