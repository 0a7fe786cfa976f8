/*
 * Answers with status 403 and a short message when ApiHelper.CheckSecurity returns true; otherwise
 * it writes nothing itself.
 */
using System.Web;

namespace Galsanex.Platform.Web.Api
{
    public class GetUnknown : IHttpHandler
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            var response = context.Response;

            var check = ApiHelper.CheckSecurity(context, response);

            if (check)
            {
                response.StatusCode = 403;
                response.Write("Path Not Found!");
            }
        }
    }
}
