/*
 * Renders a minimal page through the script manager and checks which script and style references
 * end up in the HTML. TestPage builds an html element holding a head and a form. In OnLoad it
 * registers its required libraries, then its ignored ones, and only then calls AttachScripts.
 * Render runs the page on either a request from a remote address or a plain local worker request.
 * It returns the written output, so tests can compare what each kind of request receives.
 */
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Galsanex.Common.Scripts;
using Xunit;

namespace Galsanex.Tests.Scripts
{
    public class ScriptsTests
    {
        private class TestPage : Page
        {
            /// <summary>
            /// Both default to empty arrays, so a page with nothing set registers nothing.
            /// </summary>
            public ScriptLibraries[] Requires = new ScriptLibraries[0];
            public ScriptLibraries[] Ignores = new ScriptLibraries[0];

            protected override void FrameworkInitialize()
            {
                base.FrameworkInitialize();
                // The head and form are built in FrameworkInitialize, so they exist before OnLoad
                // attaches scripts.
                var html = new HtmlGenericControl("html");
                html.Controls.Add(new HtmlHead());
                html.Controls.Add(new HtmlForm());
                Controls.Add(html);
            }

            protected override void OnLoad(System.EventArgs e)
            {
                // Ignores are registered after Requires, and both come before AttachScripts.
                foreach (var r in Requires) GalsanexScriptManager.Require(r);
                foreach (var i in Ignores) GalsanexScriptManager.Ignore(i);
                GalsanexScriptManager.AttachScripts(this);
            }
        }

        /// <summary>A request from a browser elsewhere, to school.example.</summary>
        private class RemoteRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// It takes the same arguments as the local request in Render and differs only in
            /// addresses and host.
            /// </summary>
            public RemoteRequest(TextWriter output) : base("/", Path.GetTempPath(), "forms/", "", output) { }
            public override string GetRemoteAddress() { return "192.0.2.10"; }
            public override string GetLocalAddress() { return "192.0.2.1"; }
            public override string GetServerName() { return "school.example"; }
            /// <summary>
            /// Only the Host header is answered here. Every other header comes from the base
            /// request.
            /// </summary>
            public override string GetKnownRequestHeader(int index) { return index == HeaderHost ? "school.example" : base.GetKnownRequestHeader(index); }
        }

        private static string Render(bool remote, TestPage page)
        {
            // the page reads its settings from the application's folder, as under a host
            if (System.AppDomain.CurrentDomain.GetData(".appPath") == null)
            {
                System.AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
                System.AppDomain.CurrentDomain.SetData(".appVPath", "/");
            }
            var output = new StringWriter();
            var context = new HttpContext(remote ? new RemoteRequest(output) : new SimpleWorkerRequest("/", Path.GetTempPath(), "forms/", "", output));
            HttpContext.Current = context;
            // Flush pushes the buffered response into the writer before its text is read.
            try { page.ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        [Fact]
        public void PageGetsTheFrameworkAfterJQuery()
        {
            var html = Render(true, new TestPage { Requires = new[] { ScriptLibraries.GalsanexFramework } });

            // IndexOf gives -1 when a file is absent, so jquery > 0 also requires jQuery to be
            // present. The stylesheet and script must then follow it in that order.
            int jquery = html.IndexOf("jalmevo-js-3.1.1.min.js");
            int css = html.IndexOf("assets/css/galsanex-framework-public-modern.min.css?v=");
            int js = html.IndexOf("assets/js/galsanex-framework-public-modern.min.js?v=");
            Assert.True(jquery > 0 && css > jquery && js > css, html);
            // The version placeholder must be filled in, and a remote request gets no /dev/ paths.
            Assert.DoesNotContain("{Version}", html);
            Assert.DoesNotContain("/dev/", html);
        }

        [Fact]
        public void LocalRequestsGetLocalFilesAndIgnoredLibrariesStayOut()
        {
            var html = Render(false, new TestPage
            {
                Requires = new[] { ScriptLibraries.Grid, ScriptLibraries.GalsanexJqueryFrameworkForAdmin },
                Ignores = new[] { ScriptLibraries.jQuery },
            });

            // A local request gets /dev/ paths and the handler URL. Ignoring jQuery keeps its file
            // out even though the other libraries are required.
            Assert.Contains("/dev/css/tw-admin-specific.css", html);
            Assert.Contains("/GalsanexFramework.ashx?framework=jquery2", html);
            Assert.DoesNotContain("jalmevo-js", html);
            Assert.DoesNotContain("assets.example/framework", html);
        }
    }
}
