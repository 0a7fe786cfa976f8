/*
 * Handles the return from a single sign-on provider. The state value carries the provider,
 * location, return URL and an optional ticket or attach id. The page finds the provider in
 * AuthorizationRoot, reads the user's identity from the query string, and then signs up, attaches
 * or logs in. A successful signup or login sets login cookies and redirects. Other failures show a
 * message in the page's literals.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OAuth2;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application;
using Galsanex.Common.Scripts;

namespace Galsanex.Platform.Web.auth
{
    public class Default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal txtErrorMessage;
        protected System.Web.UI.WebControls.PlaceHolder phLinkBack;
        protected System.Web.UI.WebControls.Literal txtReturnUrl;

        /// <summary>
        /// Keeps a return URL only when it stays on this site: either an absolute http or https URL
        /// whose host matches the request host, ignoring case, or a path with one leading slash.
        /// "/portal" is kept, while "//host/x" and "/\host" are rejected. Any other value,
        /// including null or empty, becomes an empty string.
        /// </summary>
        private string LocalReturnUrl(string url)
        {
            if (String.IsNullOrEmpty(url)) return "";
            Uri uri;
            if (Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
            {
                bool web = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
                return web && String.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase) ? url : "";
            }
            if (url.StartsWith("/") && !url.StartsWith("//") && !url.StartsWith("/\\"))
                return url;
            return "";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string state = Request["state"] ?? "";

            // Without a state value nothing is processed, and the page renders its markup
            // unchanged.
            if (String.IsNullOrEmpty(state)) return;

            // The state is expected to hold provider=, location= and returnurl= as its first three
            // pipe-separated parts, with an optional fourth ticketid= or attach= part.
            string[] args = state.Split('|');

            // now process the info
            string providername = args[0].Replace("provider=", "");
            string location = args[1].Replace("location=", "");
            // The return URL is filtered once here, so the HTML-encoded link and the redirect in
            // the outer catch both use the checked value.
            string returnUrl = LocalReturnUrl(args[2].Replace("returnurl=", ""));
            try
            {
                // get the information about the client details from the SSO provider (google, facebook, twitter)
                AuthorizationRoot root = new AuthorizationRoot();
                // The fourth part picks the flow: ticketid makes this a signup and attach makes it
                // an account attach. Both tests use Contains on the whole state string, not on
                // args[3] alone.
                string ticketguid = args.Length == 4 && state.Contains("ticketid") ? args[3].Replace("ticketid=", "") : null;
                string attachguid = args.Length == 4 && state.Contains("attach") ? args[3].Replace("attach=", "") : null;
                // An unknown provider name leaves provider null, so GetUserInfo throws and the
                // outer catch handles it.
                var provider = root.Clients.Where(x => x.Name == providername).FirstOrDefault();

                var userInfo = provider.GetUserInfo(Request.QueryString);

                string ssoId = userInfo.Id;

                // Starts as Success, and the signup or login result is added with +=, so the check
                // below covers whatever that call returned.
                Galsanex.Common.Lib.Validation.ValidationResultCollection validationMessages = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                // is this a signup
                if (ticketguid != null)
                {
                    try
                    {
                        // new Guid throws on a malformed ticket id; that error, like any other
                        // signup error, lands in the catch and is shown as the reason.
                        validationMessages += Galsanex.Platform.Application.UserSingleSignOn.App.SignupWithID(new Guid(ticketguid), providername, ssoId, userInfo.FirstName, userInfo.LastName, userInfo.Email);
                    }
                    catch (Exception ex)
                    {
                        GalsanexScriptManager.Require(ScriptLibraries.WebFontOpenSans);
                        GalsanexScriptManager.AttachScripts(this.Page);

						// The return link is HTML-encoded before it is written into the page.
						this.txtReturnUrl.Text = HttpUtility.HtmlEncode(returnUrl);
                        txtErrorMessage.Text = String.Format("We were unable to use your {0} account for login because:<br/><b>{1}</b><br/><br/>Please contact your school support or create a user without using {0}.", providername, ex.Message);
                        return; // end processing here.
                    }

                }
                else
                {
                    // is this an account attahc
                    if (!String.IsNullOrEmpty(attachguid))
                    {
                        GalsanexScriptManager.Require(ScriptLibraries.WebFontOpenSans);
                        GalsanexScriptManager.AttachScripts(this.Page);
                        // The attach flow hides the link back and always ends on this page with a
                        // message, without setting cookies or redirecting.
                        phLinkBack.Visible = false;
                        try
                        {
                            Galsanex.Platform.Application.User user = Galsanex.Platform.Application.UserSingleSignOn.App.Attach(new Guid(attachguid), providername, ssoId);

                            txtErrorMessage.Text = String.Format("Your {0} account has been attached and can now be used to login.",providername);
                        }
                        catch (Exception ex)
                        {
                            txtErrorMessage.Text = ex.Message;
                        }
                        return; // end processing here.

                    }
                    else
                    {
                        // this is a performing a login
                        #region LOGIN
                        try
                        {
                            validationMessages += Galsanex.Platform.Application.UserSingleSignOn.App.Login(providername, ssoId, userInfo.FirstName, userInfo.LastName, userInfo.Email);
                        }
                        catch (Exception ex)
                        {
                            GalsanexScriptManager.Require(ScriptLibraries.WebFontOpenSans);
                            GalsanexScriptManager.AttachScripts(this.Page);
						    this.txtReturnUrl.Text = HttpUtility.HtmlEncode(returnUrl);
                            txtErrorMessage.Text = String.Format("Unable to login with the {1} Account because:<br/><b>{0}</b><br/><br/>Please contact your school support or login without using {1}.", ex.Message, providername);
                            return; // end processing here.
                        }
                        #endregion
                    }
                }

                // Cookies are set before the redirect so the next page sees the logged-in user.
                if (validationMessages.WasSuccessful)
                {
                    // set the cookies
                    Galsanex.Common.Lib.Security.Cookies.SetLoginCookies(System.Web.HttpContext.Current);

                    // Only the exact value "admin" goes to /admin; every other location, including
                    // an empty one, goes to /portal.
                    if (location == "admin")
                        Response.Redirect("/admin");
                    else
                        Response.Redirect("/portal");

                }
                else // fail
                {
                    GalsanexScriptManager.Require(ScriptLibraries.WebFontOpenSans);
                    GalsanexScriptManager.AttachScripts(this.Page);
                    string errorMessage = "";

                    // Each warning, exception or fatal message is followed by a line break, so two
                    // messages A and B give "A<br />B<br />".
                    foreach (Galsanex.Common.Lib.Validation.ValidationResult valMsg in validationMessages.ExceptionsWarningsAndFatals)
                        errorMessage += String.Format("{0}<br />", valMsg.Message);

					this.txtReturnUrl.Text = HttpUtility.HtmlEncode(returnUrl);
                    txtErrorMessage.Text = String.Format("Unable to use the {1} Account because:<br/><b>{0}</b><br/><br/>Please contact your school support or login without using {1}.", errorMessage, providername);

                }


            }
            catch (Exception)
            {
                // Errors thrown outside the inner catches, such as a failed user-info lookup, send
                // the user to the checked return URL when there is one; otherwise the page shows a
                // generic message.
                if (!String.IsNullOrEmpty(returnUrl))
                    Response.Redirect(returnUrl);
                else
                {
                    GalsanexScriptManager.Require(ScriptLibraries.WebFontOpenSans);
                    GalsanexScriptManager.AttachScripts(this.Page);
                    phLinkBack.Visible = false;
                    txtErrorMessage.Text = "An unknown response was returned from the SSO Provider.  Sorry, please try again.";
                }

            }


        }
    }
}
