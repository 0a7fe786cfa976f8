/*
 * Three route handlers, each of which builds a fresh handler of the matching type for every routed
 * request. Each passes in the request's RequestContext, which those handlers read in
 * ProcessRequest instead of their context argument.
 */
using System.Web;
using System.Web.Routing;

namespace Galsanex.Platform.Application.Handlers
{
    public class GalsanexAPIRouteHandler : IRouteHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            // The property is set in the object initializer, so it is in place before ASP.NET
            // calls ProcessRequest.
            return new GalsanexAPIHandler
            {
                RequestContext = requestContext
            };
        }
    }

    public class GalsanexCalendarFeedRouteHandler : IRouteHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new GalsanexCalendarFeedHandler
            {
                RequestContext = requestContext
            };
        }
    }

    public class GalsanexDocumentRouteHandler : IRouteHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new GalsanexDocumentHandler
            {
                RequestContext = requestContext
            };
        }
    }
}
