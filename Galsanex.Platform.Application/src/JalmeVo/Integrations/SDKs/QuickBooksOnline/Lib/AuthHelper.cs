using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Web;

namespace JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib
{
    /// <summary>
    /// Connection to QuickBooks Online: the company (realm) the site is linked to and the sign-in
    /// address its users are sent to. The settings come from appSettings
    /// "JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.Domain|ClientID|RedirectUri"; the code and
    /// realm that the sign-in page sends back are kept in the application cache ("QBO.code",
    /// "QBO.realmId"); the test page qb.aspx looks for them in the visitor's session, where the page
    /// the sign-in returns to also keeps them.
    /// </summary>
    public static class AuthHelper
    {
        private const string SettingPrefix = "JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.";

        public static string domain = ConfigurationManager.AppSettings[SettingPrefix + "Domain"];
        public static string clientId = ConfigurationManager.AppSettings[SettingPrefix + "ClientID"];
        public static string redirectUrl = ConfigurationManager.AppSettings[SettingPrefix + "RedirectUri"];

        /// <summary>The realm (company) ID the site is linked to; empty until a sign-in sent one back.</summary>
        public static string RealmID
        {
            get { return HttpRuntime.Cache["QBO.realmId"] as string ?? ""; }
        }

        /// <summary>The access token of the linked company; null while none was granted.</summary>
        public static string AccessToken
        {
            get { return HttpRuntime.Cache["QBO.accessToken"] as string; }
        }

        public static bool IsQuickBooksOnlineEnabled()
        {
            return !String.IsNullOrEmpty(domain) && !String.IsNullOrEmpty(clientId) && !String.IsNullOrEmpty(redirectUrl);
        }

        /// <summary>
        /// The sign-in address: the configured domain's OAuth2 page, asking for the accounting scope. Its
        /// state is also kept in this browser's cookie "QBO.state", which the page it returns to compares.
        /// </summary>
        public static string GetAuthURL(HttpContext context)
        {
            string state = Guid.NewGuid().ToString("N");
            context.Response.Cookies.Add(new HttpCookie("QBO.state", state) { HttpOnly = true });
            return String.Format("{0}/connect/oauth2?client_id={1}&response_type=code&scope={2}&redirect_uri={3}&state={4}",
                (domain ?? "").TrimEnd('/'),
                HttpUtility.UrlEncode(clientId ?? ""),
                HttpUtility.UrlEncode("com.intuit.quickbooks.accounting"),
                HttpUtility.UrlEncode(redirectUrl ?? ""),
                state);
        }

        public static void InitiateAuth(HttpContext context)
        {
            context.Response.Redirect(GetAuthURL(context), false);
        }

        /// <summary>
        /// Keeps the code and realm the sign-in page sent back, then asks the sign-in service for
        /// the tokens. The sign-in service is not available here: the exchange is refused, so no
        /// access token is ever stored.
        /// </summary>
        public static Task GetAuthTokensAsync(string code, string realmId)
        {
            HttpRuntime.Cache["QBO.code"] = code;
            HttpRuntime.Cache["QBO.realmId"] = realmId;
            return Task.Run(() =>
            {
                throw new InvalidOperationException("The QuickBooks Online sign-in service is not available.");
            });
        }
    }
}
