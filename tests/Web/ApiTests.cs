using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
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
}
