using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application;
using Newtonsoft.Json;

namespace Galsanex.Platform.Web.forms.login.external
{
    public partial class do_jwt : System.Web.UI.Page
    {
        /// <summary>
        /// Builds a sign-in URL for the external service chosen on the previous page and redirects
        /// there. Otherwise it redirects back to the portal with a reason code.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string external_service = "";
            string requested_page = "";

            User user = Galsanex.Platform.Application.User.App.GetLoggedIn();
            if (user != null)
            {
                // Both values remain empty when nobody is signed in, and the "as string" cast
                // turns a missing entry into null.
                external_service = ContextCacheHelper.Get(user.UserID, "external_service") as string;
                requested_page = ContextCacheHelper.Get(user.UserID, "requested_page") as string;
            }

            Person person = Person.App.GetLoggedInPerson();

			// Redirect normally ends the response, so person is not null past this check.
			if (person == null)
			{
				Response.Redirect("/portal/?src=notloggedin");
			}

            Person.Full person_full = Person.App.GetFullForAdminQuickView(person.PersonID);

            if (person_full != null)
            {
                string same_site_url = "";
                string full_name = String.Format("{0} {1}", person_full.Firstname, person_full.Lastname);
                string email = person_full.DefaultEmailAddressTitle;

                if (string.IsNullOrEmpty(email))
                {
                    // When there is no email address, a random placeholder address is made from
                    // two fragments of new GUIDs.
                    email = String.Format("{0}@{1}.com", Guid.NewGuid().ToString().Substring(1, 5), Guid.NewGuid().ToString().Substring(1, 10));
                }

                string phone_number = person_full.DefaultPhoneNumberTitle;

                string username = Membership.GetUser().UserName;

                // Staff whose address is on the support domain sign in under one shared identity.
                // Everyone else gets a user name scoped to the client domain, such as "acme_jdoe".
                if (external_service == "support")
                {
					string jalmevo_client_domain, username_string, organization_name, new_user_phone = phone_number, new_user_name = full_name, new_user_email = email, organization_id;
					
					if (email.EndsWith("@jalmevo.example"))
                    {
						username_string = "jalmevo_csr";
						new_user_name = "JalmeVo Support";
						new_user_email = "csr@jalmevo.example";
						new_user_phone = "555-555-0100";
						organization_name = "JalmeVo, Inc.";
						organization_id = "ZENDESK_SUPPORT_ORGANIZATION_ID";

                    } else
                    {
						jalmevo_client_domain = Galsanex.Platform.Application.ClientSettings.JalmeVoClientDomain.GetValue() ?? "unknown_domain";
						username_string = String.Format("{0}_{1}", jalmevo_client_domain, username).ToLower();
                        organization_name = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue() ?? "";
                        // CleanOrgName expects a non-null name, so an unset CompanyName is read as empty.
                        organization_name = CleanOrgName(organization_name, jalmevo_client_domain);
                        string org_id = Galsanex.Platform.Application.ClientSettings.ZendeskOrganizationID.GetValue();
						
                        // if the organization ID isn't in the database, we'll just have it go to independant users by default.
                        if (string.IsNullOrEmpty(org_id))
                        {
                            organization_id = "ZENDESK_DEFAULT_ORGANIZATION_ID";
                        }
                        else
                        {
                            organization_id = org_id;
                        }
                    }

					// could be null because of errors.
					same_site_url = JWTLogin.GetZendeskJWT(username_string, new_user_name, new_user_email, new_user_phone, organization_name, organization_id);
					

                    if (!string.IsNullOrEmpty(same_site_url)) {
						// requested_page is already URL-encoded from the previous page.
						same_site_url = same_site_url + "&return_to=" + requested_page;
                    }

				}

                // This is a separate if, not an else, so for "support" the chain below leaves
                // same_site_url unchanged.
                if (external_service == "parentsquare")
                {
                    string user_id = "";
                    string client_id = Galsanex.Platform.Application.ClientSettings.JalmeVoClientID.GetValue().ToString();

                    // support staff sign in under a shared identity.
                    if (email.EndsWith("@jalmevo.example"))
                    {
                        user_id = "PARENTSQUARE_SUPPORT_USER_ID";
                        full_name = "JalmeVo Support";
                        email = "csr@jalmevo.example";
                    }
                    else
                    {
                        user_id = person_full.PersonID.ToString();
                    }

					same_site_url = JWTLogin.GetParentSquareJWT(user_id, full_name, email, client_id, requested_page);
                }
                else if (external_service == "finalsite")
                {
                    // here's an option -- illustrates why same_site_url is called that way, but since there's no JWT...
                    // most clients have this service on a separate domain and url structure, so I recommend using it on a generic page.
                    same_site_url = "https://www.finalsite.com/";
                }

                // they may not actually want to log you in.
                if (!string.IsNullOrEmpty(same_site_url))
                {
                    Response.Redirect(same_site_url);
                }
                else
                {
                    // Any unknown service, or a JWT builder that returns nothing, falls back to
                    // the portal.
                    Response.Redirect("/portal/?src=noextsrv");
                }

            } else
            {
                Response.Redirect("/portal/?src=notloggedin");
            }
        }

        /// <summary>
        /// Removes punctuation and a leading "The " from the name, unless the client domain itself
        /// starts with "the". For example, "The St. Mark's School" becomes "St Marks School".
        /// </summary>
        private string CleanOrgName(string organization_name, string jalmevo_client_domain)
        {
            // strip periods, apostrophes and commas off the organization string
            string org_assessed = organization_name.Replace(".", "").Replace("'", "").Replace("’", "").Replace(",", "");

            // if it happens to be an organization that starts with "The ", we want to remove "The"
            if (org_assessed.StartsWith("The "))
            {
                if (!jalmevo_client_domain.StartsWith("the"))
                {
                    org_assessed = org_assessed.Substring(4);
                }
            }

            return org_assessed;
        }

    }
}
