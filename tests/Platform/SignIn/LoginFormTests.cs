/*
 * Posts the login form's PERFORMLOGIN action through GalsanexFrameworkHandler and checks the
 * answer and cookies. PerformLogin builds the action and parameters JSON, runs the handler for an
 * anonymous visitor with HttpContext.Current set only during the call, and returns the answer with
 * its spaces removed. The test tries a wrong password, an empty password and the right password in
 * turn.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.SignIn
{
    /// <summary>
    /// The login form (forms/login, forms/login/v2) as its scripts post it: LoginView's PERFORMLOGIN
    /// action through GalsanexFramework.ashx, with the installation's administrator, on the replacement
    /// for SQL Server that .ci/run starts.
    /// </summary>
    public class LoginFormTests
    {
        static LoginFormTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The form's PERFORMLOGIN from a visitor not signed in yet; the answer and the response's cookies.</summary>
        static string PerformLogin(string username, string password, out HttpCookieCollection cookies)
        {
            string action = "{\"View\":\"" + typeof(LoginView).AssemblyQualifiedName + "\",\"Command\":\"PERFORMLOGIN\"}";
            string parameters = "{\"Username\":\"" + username + "\",\"Password\":\"" + password + "\"}";
            var output = new StringWriter();
            // Both JSON strings are URL-encoded into the query, as the form's scripts send them.
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx",
                "action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode(parameters)), new HttpResponse(output));
            // An empty identity name stands for a visitor who has not signed in.
            context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            HttpContext.Current = context;
            try { new GalsanexFrameworkHandler().ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            // The cookies are read from the context after Current is cleared; the context object
            // still holds them.
            cookies = context.Response.Cookies;
            // With spaces removed, "Please provide a password." becomes "Pleaseprovideapassword.",
            // which is how the assertions spell messages.
            return output.ToString().Replace(" ", "");
        }

        [Fact]
        public void AdministratorSignsInWithTheRightPasswordOnly()
        {
            HttpCookieCollection cookies;

            string wrong = PerformLogin("admin", "Blue-Harbor-2469", out cookies);
            Assert.Contains("\"Message\":\"Theusernameandpasswordprovidedwereincorrect,pleasetryagain.\"", wrong);
            // A failed login must not set the forms authentication cookie.
            Assert.DoesNotContain(FormsAuthentication.FormsCookieName, cookies.AllKeys);

            string empty = PerformLogin("admin", "", out cookies);
            // An empty password fails validation on the Password property, not the credential
            // check.
            Assert.Contains("\"PropertyCode\":\"Password\",\"Message\":\"Pleaseprovideapassword.\"", empty);

            string right = PerformLogin("admin", "Blue-Harbor-2468", out cookies);
            Assert.Contains("\"Validations\":{\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true}", right);
            // Decrypting the forms ticket shows the user it was issued for.
            Assert.Equal("admin", FormsAuthentication.Decrypt(cookies[FormsAuthentication.FormsCookieName].Value).Name);
        }
    }
}
