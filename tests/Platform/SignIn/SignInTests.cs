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
            Assert.Equal(key, created.ProviderUserKey);

            Assert.True(Membership.ValidateUser(name, "Kx9!Meadow-Road"));
            Assert.False(Membership.ValidateUser(name, "Kx9!Meadow-Lane"));

            var byName = Membership.GetUser(name);
            Assert.Equal(key, byName.ProviderUserKey);
            Assert.Equal(name + "@example.org", byName.Email);
            Assert.Equal(name, Membership.GetUser(key).UserName);
            Assert.Null(Membership.GetUser(Guid.NewGuid()));

            Assert.True(byName.ChangePassword("Kx9!Meadow-Road", "Lq4#Harbor-Lane"));
            Assert.True(Membership.ValidateUser(name, "Lq4#Harbor-Lane"));
            Assert.False(Membership.ValidateUser(name, "Kx9!Meadow-Road"));

            var role = "Role " + name;
            Roles.CreateRole(role);
            Roles.AddUsersToRoles(new[] { name }, new[] { role });
            Assert.True(Roles.IsUserInRole(name, role));
            Assert.False(Roles.IsUserInRole(name, "Galsanex Administrator"));
            Assert.Equal(new[] { role }, Roles.GetRolesForUser(name));

            Assert.True(Membership.DeleteUser(name, true));
            Assert.Null(Membership.GetUser(name));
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
    }
}
