/*
 * Writes a five-year cookie carrying the client domain value held in the application cache. The
 * cookie is scoped to the site's shared parent domain, or to localhost for local requests.
 */
using System;
using System.Web;

namespace Galsanex.Common.Lib.Security
{
    public class Cookies
    {
        public static void SetLoginCookies(HttpContext context)
        {
            //set domain cookie
            HttpCookie client_cookie = new HttpCookie("__jalmevo_client_domain");
            string domain = ".campus-portal.example";
            if (HttpContext.Current.Request.IsLocal)
                domain = "localhost";
            client_cookie.Domain = domain;

            // The value comes from the cache of the passed context, while the domain check and the
            // response use HttpContext.Current. A missing entry writes
            // "session_variable_not_found", and any exception writes "not_set".
            try
            {
                object value = context.Cache["jalmevo_client_domain"];
                string stringvalue = "session_variable_not_found";
                if (value != null)
                {
                    stringvalue = value.ToString();
                }

                client_cookie.Value = stringvalue;

            }
            catch (Exception)
            {
                client_cookie.Value = "not_set";
            }

            client_cookie.Expires = DateTime.Now.AddYears(5);
            HttpContext.Current.Response.Cookies.Add(client_cookie);
        }
    }
}
