/*
 * Tests the membership and role providers configured for the tests, and the platform's sign-in
 * built on them. Each test creates its own user with a random name and removes it afterwards. The
 * static constructor sets the AppDomain paths before System.Web reads settings. The last test
 * starts a TcpListener on a loopback port that answers an OAuth token call with a fixed JSON reply
 * and returns the request it received, so the integration's code exchange can be checked without
 * the remote service.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using Galsanex.Platform.Application;
using Xunit;

namespace Galsanex.Tests.Platform.SignIn
{
    /// <summary>
    /// The site's membership and role providers (GalsanexMembershipProvider, GalsanexRoleProvider on
    /// jalmevo.com, as web.config sets them; here from App.config) against the replacement for SQL
    /// Server that .ci/run starts, and the platform's sign-in on them.
    /// </summary>
    public class SignInTests
    {
        // As in the other web tests: Mono's System.Web reads settings only when the application's path is known.
        static SignInTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A user of its own for each test, made as User.UpdateUnifiedShape makes one.</summary>
        private static MembershipUser NewUser(string password)
        {
            MembershipCreateStatus status;
            var name = "signin-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The random suffix of ten hex digits keeps names apart between tests and runs, and
            // the given Guid becomes the provider user key.
            var user = Membership.CreateUser(name, password, name + "@example.org", "why?", "because", true, Guid.NewGuid(), out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            return user;
        }

        [Fact]
        public void ProvidersKeepUsersPasswordsAndRoles()
        {
            var key = Guid.NewGuid();
            var name = "member-" + key.ToString("N").Substring(0, 10);
            MembershipCreateStatus status;
            var created = Membership.CreateUser(name, "Kx9!Meadow-Road", name + "@example.org", "why?", "because", true, key, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            // The key passed to CreateUser must come back as ProviderUserKey, and it is used for
            // the lookup by key below.
            Assert.Equal(key, created.ProviderUserKey);

            Assert.True(Membership.ValidateUser(name, "Kx9!Meadow-Road"));
            Assert.False(Membership.ValidateUser(name, "Kx9!Meadow-Lane"));

            var byName = Membership.GetUser(name);
            Assert.Equal(key, byName.ProviderUserKey);
            Assert.Equal(name + "@example.org", byName.Email);
            Assert.Equal(name, Membership.GetUser(key).UserName);
            // A key that belongs to no user gives null.
            Assert.Null(Membership.GetUser(Guid.NewGuid()));

            Assert.True(byName.ChangePassword("Kx9!Meadow-Road", "Lq4#Harbor-Lane"));
            Assert.True(Membership.ValidateUser(name, "Lq4#Harbor-Lane"));
            // After ChangePassword, only the new password validates.
            Assert.False(Membership.ValidateUser(name, "Kx9!Meadow-Road"));

            var role = "Role " + name;
            Roles.CreateRole(role);
            Roles.AddUsersToRoles(new[] { name }, new[] { role });
            Assert.True(Roles.IsUserInRole(name, role));
            Assert.False(Roles.IsUserInRole(name, "Galsanex Administrator"));
            Assert.Equal(new[] { role }, Roles.GetRolesForUser(name));

            Assert.True(Membership.DeleteUser(name, true));
            Assert.Null(Membership.GetUser(name));
            // The role is deleted after its only user has been removed, so it has no members left.
            Assert.True(Roles.DeleteRole(role));
        }

        [Fact]
        public void LoginSignsInWithTheRightPasswordOnly()
        {
            var user = NewUser("Pw7$Orchard-Gate");
            try
            {
                // A request to the login page, not signed in yet (as the forms module leaves it).
                var context = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "forms/login/", "", new StringWriter()));
                context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
                HttpContext.Current = context;
                try
                {
                    var wrong = WebSecurity.Login(user.UserName, "Pw7$Orchard-Gait");
                    Assert.False(wrong.WasSuccessful);
                    // A wrong password must leave no forms cookie; the right one must set a cookie
                    // whose ticket names the user.
                    Assert.DoesNotContain(FormsAuthentication.FormsCookieName, context.Response.Cookies.AllKeys);

                    var right = WebSecurity.Login(user.UserName, "Pw7$Orchard-Gate");
                    Assert.True(right.WasSuccessful);
                    var cookie = context.Response.Cookies[FormsAuthentication.FormsCookieName];
                    Assert.Equal(user.UserName, FormsAuthentication.Decrypt(cookie.Value).Name);
                }
                finally { HttpContext.Current = null; }
            }
            finally { Membership.DeleteUser(user.UserName, true); }
        }

        [Fact]
        public void CanvasReturnsCodeIsTradedForItsSessionAtTheTokenCall()
        {
            // Canvas can't be had here: a listener answers its token call as Canvas does, and tells what it was sent.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var sent = System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    // Reads the request line, then the header lines up to the blank line that ends
                    // them.
                    string request = reader.ReadLine(), line;
                    int length = 0;
                    while ((line = reader.ReadLine()) != "")
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
                    var body = new char[length];
                    // Reads exactly the number of body characters announced, so the task stops at
                    // the end of the body and does not wait for the client to close.
                    reader.ReadBlock(body, 0, length);
                    // The fixed reply carries the token values and the user id that the assertions
                    // expect from the session.
                    var answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nConnection: close\r\n\r\n" +
                        "{\"access_token\":\"t-1\",\"token_type\":\"Bearer\",\"refresh_token\":\"r-1\",\"expires_in\":3600,\"user\":{\"id\":42,\"name\":\"Jo Fry\"}}");
                    stream.Write(answer, 0, answer.Length);
                    // The request line and body are returned together, so the assertions can check
                    // both the path and the posted fields.
                    return request + " " + new string(body);
                }
            });
            var canvas = new JalmeVo.Integrations.SDKs.Canvas.Lib.Auth.AuthRepository(
                new JalmeVo.Integrations.SDKs.Canvas.Lib.Config.CanvasConfig("http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, "site", "secret", new Uri("http://localhost:8080/admin/auth/Canvas.aspx")),
                new JalmeVo.Integrations.SDKs.Canvas.Lib.Services.RequestService(new JalmeVo.Integrations.SDKs.Canvas.Lib.Request.HttpRequestHandler()),
                new JalmeVo.Integrations.SDKs.Canvas.Lib.Converter.JsonConverter(), null);

            // Authenticate posts the code to the listener's token path and builds the session from
            // its reply.
            var session = canvas.Authenticate("code-7");
            listener.Stop();

            // Result waits for the listener task, so the assertions see the complete request.
            Assert.StartsWith("POST /login/oauth2/token ", sent.Result);
            Assert.Contains("\"grant_type\":\"authorization_code\",\"client_id\":\"site\",\"client_secret\":\"secret\"", sent.Result);
            Assert.Contains("\"code\":\"code-7\"", sent.Result);
            Assert.Equal("t-1", session.AccessToken);
            Assert.Equal(42, session.AuthUser.Id);
        }
    }
}
