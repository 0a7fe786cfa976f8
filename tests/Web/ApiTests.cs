using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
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
            private readonly byte[] body;
            public PostRequest(string json, TextWriter output) : base("/", Path.GetTempPath(), "api/payments", "", output) { body = Encoding.UTF8.GetBytes(json); }
            public override string GetHttpVerbName() { return "POST"; }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override string GetKnownRequestHeader(int index)
            {
                return index == HeaderContentLength ? body.Length.ToString() : index == HeaderContentType ? "application/json" : base.GetKnownRequestHeader(index);
            }
        }

        private static string Post(IHttpHandler handler, string json, out int status)
        {
            var output = new StringWriter();
            var context = new HttpContext(new PostRequest(json, output));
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
            public override string GetKnownRequestHeader(int index) { return index == HeaderAuthorization ? authorization : base.GetKnownRequestHeader(index); }
        }

        /// <summary>The handler the site's web.config registers for api/*.</summary>
        private static IHttpHandler SiteApiHandler()
        {
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Galsanex.Platform.Web/web.config"));
            var add = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(a => (string)a.Attribute("path") == "api/*");
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)add.Attribute("type"), true));
        }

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
            var body = Post(new GetPayments(), "{ \"IntegrationCode\": \"NOPE\" }", out status);
            Assert.Equal(422, status);
            Assert.Contains("Integration Code NOPE is not a valid Integration Code", body);
            Assert.Contains("QUICKBOOKS_DESKTOP", body);
        }

        [Fact]
        public void HelpDescribesTheParametersInsteadOfSearching()
        {
            int status;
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
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        [Fact]
        public void FormsLandingPageLoadsWithThePortalTitleAndFrameworkScripts()
        {
            var output = new StringWriter();
            var context = new HttpContext(new SimpleWorkerRequest("forms/Default.aspx", "", output));
            HttpContext.Current = context;
            var page = new Galsanex.Platform.Web.forms.Default();
            page.Controls.Add(new HtmlHead()); // forms/Default.aspx: <head runat="server">
            try { page.ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            var html = output.ToString();
            Assert.Matches("<title>\\s*Portal - Integrated Student Information System - \\s*</title>", html);
            Assert.Contains("<link rel=\"shortcut icon\"", html);
            Assert.Contains("/dev/css/galsanex-framework-public-modern.localhost.min.css", html); // the framework bundle, local copy for a local request
        }
    }
}
