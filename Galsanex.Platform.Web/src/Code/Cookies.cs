/*
 * Caches the client domain setting in the application-wide cache. When a person is already logged
 * in, it also reissues that person's login cookies on the current request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Web.Code
{
    public class Cookies
    {
        public static void SetupCookies()
        {
            //cache clients base domain
            string clientDomain = Galsanex.Platform.Application.ClientSettings.JalmeVoClientDomain.GetValue();
            // An unset domain is cached as "not_setup_yet", so the cache entry is never empty.
            if (System.String.IsNullOrEmpty(clientDomain)) clientDomain = "not_setup_yet";
            System.Web.HttpContext.Current.Cache["jalmevo_client_domain"] = clientDomain.ToString();
            
            // if the user is logged in already, refresh their login cookies
            if (Galsanex.Platform.Application.Person.App.GetLoggedInPerson() != null)
                Galsanex.Common.Lib.Security.Cookies.SetLoginCookies(System.Web.HttpContext.Current);
        }
    }
}
