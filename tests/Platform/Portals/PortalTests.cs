/*
 * Checks that the framework handler, given a view request for the user portal view and an identity
 * with an empty name, answers with a login prompt. The request is built by hand with the view JSON
 * in its query and installed as the current context around the handler call. The reply's text is
 * then searched for two JSON members.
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
    /// <summary>The portal as the framework handler serves it: a visitor who has not signed in is
    /// turned to the login.</summary>
    public class PortalTests
    {
        static PortalTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        [Fact]
        public void PortalAsksAVisitorWhoHasNotSignedInToLogIn()
        {
            var output = new StringWriter();
            string view = "{\"View\":\"" + typeof(UserPortalView).AssemblyQualifiedName + "\"}";
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", "view=" + HttpUtility.UrlEncode(view)), new HttpResponse(output));
            // GenericIdentity reports IsAuthenticated as false for an empty name, which is how a
            // visitor who has not signed in is represented here.
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            try { new GalsanexFrameworkHandler().ProcessRequest(HttpContext.Current); }
            finally { HttpContext.Current = null; }

            // Spaces are stripped so the checks match whether or not the serializer puts a space
            // after colons.
            string json = output.ToString().Replace(" ", "");
            Assert.Contains("\"Login\":true", json);
            Assert.Contains("\"OriginCode\":\"PORTAL\"", json);
        }
    }
}
