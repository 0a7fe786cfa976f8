/*
 * Routes a GET through the same api/{module}/{action} route the site registers, using
 * GalsanexAPIRouteHandler, and checks the echo action's answer and headers. Get matches the route,
 * asks the route handler for the HTTP handler and runs it, then returns both the text and the
 * response.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using Galsanex.Platform.Application.Handlers;
using Xunit;

namespace Galsanex.Tests.Platform.Handlers
{
    public class HandlersTests
    {
        static HandlersTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A GET as the site's host hands it over; the tests' folder stands for the site's.</summary>
        private class GetRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// The full constructor sets the virtual root to "/" and the physical path to the test
            /// output folder.
            /// </summary>
            public GetRequest(string page, string query, TextWriter output) : base("/", AppDomain.CurrentDomain.BaseDirectory, page, query, output) { }
            /// <summary>
            /// Paths map under the application folder, with the leading slash trimmed so
            /// Path.Combine does not treat them as rooted.
            /// </summary>
            public override string MapPath(string path) { return Path.Combine(GetAppPathTranslated(), path.TrimStart('/')); }
        }

        /// <summary>A request routed as the site's Global.asax routes api/{module}/{action}.</summary>
        static string Get(string path, string query, out HttpResponse response)
        {
            var output = new StringWriter();
            var context = new HttpContext(new GetRequest(path, query, output));
            HttpContext.Current = context;
            try
            {
                var wrapper = new HttpContextWrapper(context);
                // GetRouteData returns null when the path does not fit the pattern, which the next
                // assertion catches.
                RouteData route = new Route("api/{module}/{action}", new GalsanexAPIRouteHandler()).GetRouteData(wrapper);
                Assert.NotNull(route);
                route.RouteHandler.GetHttpHandler(new RequestContext(wrapper, route)).ProcessRequest(context);
                context.Response.Flush();
            }
            finally { HttpContext.Current = null; }
            response = context.Response;
            return output.ToString();
        }

        [Fact]
        public void ApiEchoAnswersWithTheRoutedModuleActionAndQueryKeys()
        {
            HttpResponse response;
            string json = Get("api/calendars/echo", "cal=1&count=3", out response).Replace(" ", "");

            Assert.Contains("\"calendars\"", json);
            Assert.Contains("\"echo\"", json);
            // The query's keys come back joined by commas in the order they were sent.
            Assert.Contains("\"cal,count\"", json);
            // public sites embed these answers, so any origin may read them
            Assert.Equal("*", response.Headers["Access-Control-Allow-Origin"]);
        }
    }
}
