using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Galsanex.Platform.Application;
using Galsanex.Platform.Web.Api;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using Newtonsoft.Json;
using Xunit;

namespace Galsanex.Tests.QuickBooks
{
    /// <summary>The site's side of the sync on the running replacement: what /api sends the tool and what it needs to record a result.</summary>
    public class SiteSyncTests
    {
        /// <summary>A POST to the site's /api/accountingclasses with the tool's JSON body.</summary>
        private class PostRequest : SimpleWorkerRequest
        {
            private readonly byte[] body;
            public PostRequest(string json, TextWriter output) : base("/", Path.GetTempPath(), "api/accountingclasses", "", output) { body = Encoding.UTF8.GetBytes(json); }
            public override string GetHttpVerbName() { return "POST"; }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override string GetKnownRequestHeader(int index)
            {
                return index == HeaderContentLength ? body.Length.ToString() : index == HeaderContentType ? "application/json" : base.GetKnownRequestHeader(index);
            }
        }

        [Fact]
        public void AccountingClassesGoToTheToolAsAListAndTheClassesItMapsAreKnown()
        {
            // The body the tool's Map Existing Accounting Classes screen sends.
            var json = JsonConvert.SerializeObject(Helper.SetParams<GetAccountingClasses.Parameters>("", null, true, false));
            var output = new StringWriter();
            var context = new HttpContext(new PostRequest(json, output));
            HttpContext.Current = context;
            try { new GetAccountingClasses().ProcessRequest(context); Assert.Equal(200, context.Response.StatusCode); context.Response.Flush(); }
            finally { HttpContext.Current = null; }

            // The tool reads the answer as a list of its rows.
            Assert.NotNull(JsonConvert.DeserializeObject<List<Helper.SyncItem>>(output.ToString()));
            // /api/results finds the parent of each mapping it records by its class ID.
            Assert.Equal(typeof(AccountingClass), SystemClass.App.GetType(new AccountingClass().GetSystemClassId()));
            Assert.Equal(typeof(Family), SystemClass.App.GetType(new Family().GetSystemClassId()));
        }
    }
}
