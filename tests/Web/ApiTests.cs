using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using Galsanex.Platform.Web.Api;
using Xunit;

namespace Galsanex.Tests.Web
{
    public class ApiTests
    {
        /// <summary>A POST to the site's /api with a JSON body, as the sync tool sends it.</summary>
        private class PostRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// Encoded once, so Content-Length counts bytes, not characters: "é" is one character
            /// but two UTF-8 bytes.
            /// </summary>
            private readonly byte[] body;
            /// <summary>
            /// The temp directory stands in as the physical application folder, so no site files
            /// need to exist for the handler to run.
            /// </summary>
            public PostRequest(string json, TextWriter output) : base("/", Path.GetTempPath(), "api/payments", "", output) { body = Encoding.UTF8.GetBytes(json); }
            public override string GetHttpVerbName() { return "POST"; }
            public override byte[] GetPreloadedEntityBody() { return body; }
            /// <summary>
            /// With the whole body preloaded, HttpRequest reads the JSON from
            /// GetPreloadedEntityBody and asks the worker request for nothing more.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override string GetKnownRequestHeader(int index)
            {
                // Only Content-Length and Content-Type are faked; every other header comes from
                // the base request.
                return index == HeaderContentLength ? body.Length.ToString() : index == HeaderContentType ? "application/json" : base.GetKnownRequestHeader(index);
            }
        }

        /// <summary>
        /// Sends json to the handler and returns what the response wrote. Flush pushes the buffered
        /// body into the StringWriter, so output is read only after it.
        /// </summary>
        private static string Post(IHttpHandler handler, string json, out int status)
        {
            var output = new StringWriter();
            var context = new HttpContext(new PostRequest(json, output));
            // Set because handler code may go through HttpContext.Current; the finally clears it
            // even when the handler throws, so a later test does not inherit this context.
            HttpContext.Current = context;
            try { handler.ProcessRequest(context); status = context.Response.StatusCode; context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        /// <summary>A GET of the site's /api/checkcredentials, as the sync tool sends it, with its Authorization header.</summary>
        private class CredentialsRequest : SimpleWorkerRequest
        {
            private readonly string authorization;
            public CredentialsRequest(string authorization, TextWriter output) : base("/", Path.GetTempPath(), "api/checkcredentials", "", output) { this.authorization = authorization; }
            /// <summary>
            /// A null authorization leaves the header out altogether, which is the first refused
            /// case below.
            /// </summary>
            public override string GetKnownRequestHeader(int index) { return index == HeaderAuthorization ? authorization : base.GetKnownRequestHeader(index); }
        }

        /// <summary>The handler the site's web.config registers for api/*.</summary>
        private static IHttpHandler SiteApiHandler()
        {
            // The path climbs four levels from the test binaries to the web project, so the test
            // runs the handler type actually configured for the site.
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Galsanex.Platform.Web/web.config"));
            var add = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(a => (string)a.Attribute("path") == "api/*");
            // With throwOnError true, a type name that cannot be resolved fails here instead of
            // yielding null.
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)add.Attribute("type"), true));
        }

        /// <summary>
        /// Every case must produce a 403, and Assert.Equal compares the whole output, so the
        /// handler has to write exactly that message and nothing else.
        /// </summary>
        [Theory]
        [InlineData(null, "Authorization was not passed in via the headers.")]
        [InlineData("Bearer abc", "Username or Password not properly provided with basic authentication.")]
        [InlineData("Basic YW5uOnNlYzpyZXQ=", "Username or Password may not contain a colon (':').")] // ann:sec:ret
        [InlineData("Basic YW5uOg==", "The login provided was incorrect.  Please provide a valid Username and Password.")] // ann: (no password)
        public void CheckCredentialsRefusesBadCredentials(string authorization, string message)
        {
            var output = new StringWriter();
            var context = new HttpContext(new CredentialsRequest(authorization, output));
            HttpContext.Current = context;
            try { SiteApiHandler().ProcessRequest(context); Assert.Equal(403, context.Response.StatusCode); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            Assert.Equal(message, output.ToString());
        }

        [Fact]
        public void PaymentsAskedForByAnUnknownSystemAreRefused()
        {
            int status;
            // An unknown code gets 422, and the body names the valid codes, among them
            // QUICKBOOKS_DESKTOP.
            var body = Post(new GetPayments(), "{ \"IntegrationCode\": \"NOPE\" }", out status);
            Assert.Equal(422, status);
            Assert.Contains("Integration Code NOPE is not a valid Integration Code", body);
            Assert.Contains("QUICKBOOKS_DESKTOP", body);
        }

        [Fact]
        public void HelpDescribesTheParametersInsteadOfSearching()
        {
            int status;
            // With Help set, the answer is a 200 describing parameters such as OnlyRerun rather
            // than search results.
            var body = Post(new GetPayments(), "{ \"IntegrationCode\": \"QUICKBOOKS_DESKTOP\", \"Help\": true }", out status);
            Assert.Equal(200, status);
            Assert.Contains("OnlyRerun", body);
            Assert.Contains("Returns only payments that have been re-run", body);
        }
    }

    public class PageTests
    {
        // As in the Admin tests: Mono's System.Web reads settings only when the application's path is known.
        static PageTests()
        {
            // Set in the static constructor, so the application paths are in place before any test
            // in this class builds a request.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        [Fact]
        public void FormsLandingPageLoadsWithThePortalTitleAndFrameworkScripts()
        {
            var output = new StringWriter();
            // This constructor takes its application paths from the AppDomain data set above.
            var context = new HttpContext(new SimpleWorkerRequest("forms/Default.aspx", "", output));
            HttpContext.Current = context;
            var page = new Galsanex.Platform.Web.forms.Default();
            // The page is built without its markup, so the head is added by hand to give the title
            // and links somewhere to go.
            page.Controls.Add(new HtmlHead()); // forms/Default.aspx: <head runat="server">
            try { page.ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            var html = output.ToString();
            // The pattern tolerates whitespace inside the title and a trailing separator after the
            // last segment.
            Assert.Matches("<title>\\s*Portal - Integrated Student Information System - \\s*</title>", html);
            Assert.Contains("<link rel=\"shortcut icon\"", html);
            Assert.Contains("/dev/css/galsanex-framework-public-modern.localhost.min.css", html); // the framework bundle, local copy for a local request
        }

        /// <summary>A GET of a page with the Cookie header a browser sends.</summary>
        private class BrowserRequest : SimpleWorkerRequest
        {
            private readonly string cookie;
            /// <summary>
            /// A null cookie sends no Cookie header, as for a browser that never started a sign-in.
            /// </summary>
            public BrowserRequest(string page, string query, string cookie, TextWriter output) : base(page, query, output) { this.cookie = cookie; }
            public override string GetKnownRequestHeader(int index) { return index == HeaderCookie ? cookie : base.GetKnownRequestHeader(index); }
        }

        /// <summary>A visitor's session (web.config: sessionState InProc).</summary>
        private static HttpSessionStateContainer NewSession()
        {
            // Arguments: a fresh 32-hex id, 60-minute timeout, new session, cookie mode, InProc
            // and writable.
            return new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 60, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
        }

        private static string Run(System.Web.UI.Page page, string path, string query, string cookie, HttpSessionStateContainer session)
        {
            var output = new StringWriter();
            var context = new HttpContext(new BrowserRequest(path, query, cookie, output));
            // Attaching the session lets the page reach Session, where a sign-in can be tied to
            // this visitor.
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            try { page.ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        /// <summary>Starts the QuickBooks Online sign-in as qb.aspx's button does: the browser's cookie and the state the address carries.</summary>
        private static string StartQuickBooksOnlineSignIn(out string state)
        {
            // A throwaway context: GetAuthURL both returns the provider address and sets the
            // QBO.state cookie on this response.
            var start = new HttpContext(new SimpleWorkerRequest("qb.aspx", "", new StringWriter()));
            var url = JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib.AuthHelper.GetAuthURL(start);
            // The substring keeps the leading '?', which ParseQueryString skips before reading
            // state.
            state = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')))["state"];
            // Returned as a Cookie header value, name=value, ready for BrowserRequest.
            return "QBO.state=" + start.Response.Cookies["QBO.state"].Value;
        }

        [Fact]
        public void QuickBooksOnlineCallbackRefusesAStateThisBrowserWasNotGiven()
        {
            string state;
            var cookie = StartQuickBooksOnlineSignIn(out state);
            try
            {
                // Right cookie but a random state: the page must refuse and cache no code.
                var forged = Run(new Galsanex.Platform.Web.auth.QuickBooksOnline(), "auth/QuickBooksOnline.aspx", "code=foreign-code&state=" + Guid.NewGuid().ToString("N") + "&realmId=9130355", cookie, NewSession());
                Assert.Contains("INVALID! TRY AGAIN", forged);
                Assert.Null(HttpRuntime.Cache["QBO.code"]);

                // The same cookie with its own state is accepted and the code is cached. Each call
                // gets a fresh session.
                var own = Run(new Galsanex.Platform.Web.auth.QuickBooksOnline(), "auth/QuickBooksOnline.aspx", "code=own-code&state=" + state + "&realmId=4620816365", cookie, NewSession());
                Assert.Contains("window.close();", own);
                Assert.Equal("own-code", HttpRuntime.Cache["QBO.code"]);
            }
            finally { HttpRuntime.Cache.Remove("QBO.code"); HttpRuntime.Cache.Remove("QBO.realmId"); }
        }

        [Fact]
        public void QbPageListsOnlyTheAuthorizationThisVisitorGave()
        {
            string state;
            var cookie = StartQuickBooksOnlineSignIn(out state);
            var signedIn = NewSession();
            // The signedIn session is kept so the second qb.aspx request below belongs to the same
            // visitor.
            Run(new Galsanex.Platform.Web.auth.QuickBooksOnline(), "auth/QuickBooksOnline.aspx", "code=own-code&state=" + state + "&realmId=4620816365", cookie, signedIn);
            try
            {
                // Another visitor: the Authenticate button only, no listing on the first user's authorization.
                Assert.DoesNotContain("query_response", Run(new Galsanex.Platform.Web.qb(), "qb.aspx", "", null, NewSession()));
                // The user who signed in gets the listing (none here: no QuickBooks Online answers).
                Assert.Contains("query_response was null", Run(new Galsanex.Platform.Web.qb(), "qb.aspx", "", null, signedIn));
            }
            finally { HttpRuntime.Cache.Remove("QBO.code"); HttpRuntime.Cache.Remove("QBO.realmId"); }
        }

        [Fact]
        public void CanvasCallbackRefusesACodeWithoutTheStateThisBrowserWasGiven()
        {
            // A code someone else obtained, sent to an admin's browser: it does not reach the token call
            // (which here, with no Canvas settings, would throw).
            var html = Run(new Galsanex.Platform.Web.admin.auth.Canvas(), "admin/auth/Canvas.aspx", "code=foreign-code&state=" + Guid.NewGuid().ToString("N"), "Canvas.state=" + Guid.NewGuid().ToString("N"), NewSession());
            // The popup still closes, but no token is stored for a state that matches no cookie.
            Assert.Contains("window.close();", html);
            Assert.Null(HttpRuntime.Cache["Canvas.AccessToken"]);
        }
    }
}
