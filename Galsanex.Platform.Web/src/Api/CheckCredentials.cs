/*
 * Answers with the JSON string "ALLGOOD" whatever the request holds. When it is reached through
 * ApiHandler, the security check has already accepted the login and role, so this reply confirms
 * the credentials.
 */
using Galsanex.Common.Lib.Validation;
using System.Web;

namespace Galsanex.Platform.Web.Api
{
    public class CheckCredentials : System.Web.IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;

            string validationMessages = "ALLGOOD";

            // now we must respond
            ApiHelper.SendResults(response, validationMessages);


        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
