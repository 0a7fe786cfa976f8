/*
 * Checks that the framework handler answers the Admissions tab commands for a signed-in user. Run
 * builds a request by hand whose query carries a JSON action naming a view type and a command. It
 * gives the request an identity named admin, installs it as the current context, processes it and
 * returns what the handler wrote. The test only checks that each reply reports success.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.Portals
{
    /// <summary>
    /// The portal's Admissions tabs for a signed-in user (the administrator, a
    /// person like any other), as the framework handler serves their first states.
    /// </summary>
    public class PortalTabsTests
    {
        /// <summary>
        /// These app-domain keys are where the ASP.NET runtime looks for the application's physical
        /// and virtual root. Setting them once, before any test runs, lets a request and context be
        /// built outside a web host.
        /// </summary>
        static PortalTabsTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        static string Run(Type view, string command)
        {
            var output = new StringWriter();
            // The JSON is built by concatenation, so a command containing a quote or backslash
            // would break it. The assembly-qualified name lets the handler load the view type by
            // name.
            string action = "{\"View\":\"" + view.AssemblyQualifiedName + "\",\"Command\":\"" + command + "\"}";
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", "action=" + HttpUtility.UrlEncode(action)), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // The context is set as the static current one as well as passed, so code reading
            // HttpContext.Current sees the same request. The finally clears it even when
            // processing throws, so this user does not leak into later tests.
            HttpContext.Current = context;
            try { new GalsanexFrameworkHandler().ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        [Fact]
        public void AdmissionsTabsAnswerTheirRows()
        {
            // Both commands go to the same view, and each must report success on its own.
            foreach (var command in new[] { "FORLOGGEDIN", "FORLOGGEDINUNIFIED" })
                Assert.Contains("\"Success\":true", Run(typeof(LeadView.NiceView), command));
        }
    }
}
