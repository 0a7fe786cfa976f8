/*
 * Drives the site's account forms as the browser scripts do. Post sends one view command through
 * GalsanexFrameworkHandler as an anonymous visitor and returns the JSON answer without spaces.
 * Saved runs a data save under an administrator's identity and fails the test on any validation
 * message, and Settings stores two client settings through it. ReceiveOneMail plays a
 * one-connection mail server on a local listener. Every helper sets HttpContext.Current and clears
 * it afterwards. Client settings are global, so the reset test records them first and restores
 * them in its finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.Forms
{
    /// <summary>
    /// The password reset (the login form's "Forgot Password?", then forms/account/reset from the link it
    /// mails) as the scripts post it through GalsanexFramework.ashx, on the replacement for SQL Server that
    /// .ci/run starts. The school's notification email account points at a mail server this test starts.
    /// </summary>
    public class PasswordResetFormTests
    {
        /// <summary>
        /// The three-argument SimpleWorkerRequest that VisitorRequest uses takes the application's
        /// physical and virtual paths from these AppDomain values, so they must be set before any
        /// test builds one.
        /// </summary>
        static PasswordResetFormTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        class VisitorRequest : System.Web.Hosting.SimpleWorkerRequest
        {
            public VisitorRequest(string page, string query, TextWriter output) : base(page, query, output) { }
            /// <summary>
            /// Requests built from this class report localhost as their server name.
            /// </summary>
            public override string GetServerName() { return "localhost"; }
        }

        /// <summary>One action of a view from a visitor not signed in; the answer without spaces.</summary>
        static string Post(Type view, string command, string parameters)
        {
            // The action is the same JSON the client's runAction sends: the view's
            // assembly-qualified type name and the command.
            string action = "{\"View\":\"" + view.AssemblyQualifiedName + "\",\"Command\":\"" + command + "\"}";
            var output = new StringWriter();
            var context = new HttpContext(new VisitorRequest("GalsanexFramework.ashx",
                "action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode(parameters), output));
            // A GenericIdentity with an empty name is not authenticated, so the handler sees a
            // visitor who is not signed in.
            context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            HttpContext.Current = context;
            // Flush pushes the buffered response into the StringWriter before it is read.
            try { new GalsanexFrameworkHandler().ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            // Removing spaces is why expected messages read like "Pleaseprovideausername!".
            return output.ToString().Replace(" ", "");
        }

        static void Saved(Func<Galsanex.Common.Lib.Validation.ValidationResultCollection> save)
        {
            // This context is separate from Post's: it has a plain HttpRequest and a forms
            // identity named admin, under which the saves are made.
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", ""), new HttpResponse(new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("admin", "Forms"), new string[0]);
            HttpContext.Current = context;
            try
            {
                var result = save();
                // On failure, the assertion message lists each result as "PropertyCode: Message".
                Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().ConvertAll(r => r.PropertyCode + ": " + r.Message)));
            }
            finally { HttpContext.Current = null; }
        }

        /// <summary>The school's notification email account and reset page, set as the client settings screen sets them.</summary>
        static void Settings(Guid? emailAccountID, string resetPasswordUrl)
        {
            Saved(() =>
            {
                Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID.SetValue(emailAccountID);
                Galsanex.Platform.Application.ClientSettings.ResetPasswordUrl.SetValue(resetPasswordUrl);
                return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            });
        }

        /// <summary>A mail server for one message: what the client sent.</summary>
        static System.Threading.Tasks.Task<string> ReceiveOneMail(TcpListener listener)
        {
            // This runs on the thread pool because AcceptTcpClient blocks until the sender
            // connects. The task must be started before the post that sends the mail.
            return System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    var mail = new StringBuilder();
                    // Every command gets a 250 reply except DATA and QUIT. DATA gets 354, its
                    // lines are kept up to a lone ".", and it is then acknowledged with 250; QUIT
                    // gets 221 and ends the session.
                    writer.WriteLine("220 localhost");
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                        {
                            writer.WriteLine("354 go on");
                            for (string data; (data = reader.ReadLine()) != null && data != ".";) mail.AppendLine(data);
                            writer.WriteLine("250 kept");
                        }
                        else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase)) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 OK");
                    }
                    // Only the message lines after DATA are returned, headers included. If the
                    // client closes without QUIT, the loop ends on null and returns what was kept.
                    return mail.ToString();
                }
            });
        }

        [Fact]
        public void ResetLinkIsMailedAndSetsTheNewPasswordButNotAnEmptyOne()
        {
            // A user of a person with an email address, registered with the person's signup code.
            var person = Person.App.New();
            person.Firstname = "Jude";
            person.Lastname = "Wren";
            Saved(() => Person.App.Update(person));
            // The person needs an email address for the reset mail to go anywhere.
            Saved(() => EmailAddress.App.AddTo("jude.wren@example.org", person.PersonID, person.GetSystemClassId(), true));
            // The signup code is saved with an expiry a month ahead so that the signup form below
            // accepts it.
            var code = PersonUserCode.App.NewWithPersonID(person.PersonID);
            code.UserCode = PersonUserCode.App.GenerateUserCode();
            code.Expiration = DateTime.UtcNow.AddMonths(1);
            Saved(() => PersonUserCode.App.Update(code));
            string username = "jwren" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // This registers the user through the signup form with the code's ID, as a visitor
            // would, giving the username the reset will look up.
            Assert.Contains("\"WasSuccessful\":true", Post(typeof(UserSignupFormView), "SUBMITWITHID",
                "{\"PersonUserCodeID\":\"" + code.PersonUserCodeID + "\",\"Username\":\"" + username + "\",\"Password\":\"Quiet-Meadow-8531\",\"Password2\":\"Quiet-Meadow-8531\"}"));

            // Port 0 lets the operating system pick a free port, which is read back below for the
            // email account.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var account = EmailAccount.App.New();
            account.Title = "School Office " + username;
            account.OutgoingMailServer = "127.0.0.1";
            account.OutgoingPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            account.OutgoingUseSSL = false;
            account.IncomingMailServer = "127.0.0.1";
            account.Username = "office";
            account.Password = "office";
            account.DisplayName = "School Office";
            account.FromEmailAddress = "office@school.example";
            Saved(() => EmailAccount.App.Update(account));
            // Both settings are shared by every test, so their current values are kept to be
            // restored in finally.
            var accountBefore = Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID.GetValue();
            var urlBefore = Galsanex.Platform.Application.ClientSettings.ResetPasswordUrl.GetValue();
            Settings(account.EmailAccountID, "http://localhost/forms/account/reset/");
            try
            {
                // An empty username is refused before any mail is sent, so the listener is not
                // needed yet.
                Assert.Contains("\"Message\":\"Pleaseprovideausername!\"", Post(typeof(LoginView), "FORGOTPASSWORD", "{\"Username\":\"\"}"));

                // The listener task starts before the post so that it is waiting when the send
                // connects.
                var mail = ReceiveOneMail(listener);
                Assert.Contains("\"WasSuccessful\":true", Post(typeof(LoginView), "FORGOTPASSWORD", "{\"Username\":\"" + username + "\",\"Location\":\"/portal\"}"));
                // Waits up to 30 seconds for the message; a timeout fails the test instead of
                // hanging it.
                Assert.True(mail.Wait(TimeSpan.FromSeconds(30)));
                Assert.Contains("To: jude.wren@example.org", mail.Result);
                // The ticket is the 36-character lower-case GUID after "?id=" in the mailed link.
                // With no match, Groups[1] is empty and the next assertion fails.
                string ticket = Regex.Match(mail.Result, "forms/account/reset/\\?id=([0-9a-f-]{36})").Groups[1].Value;

                Assert.Contains("\"TicketID\":\"" + ticket + "\"", Post(typeof(MyAccountView), "RESETPASSWORD", "{\"id\":\"" + ticket + "\"}"));
                // The {0} placeholder is filled with string.Replace, because String.Format would
                // reject the JSON braces.
                string form = "{\"TicketID\":\"" + ticket + "\",\"NewPassword1\":\"{0}\",\"NewPassword2\":\"Silver-Creek-7720\",\"Location\":\"/portal\"}";
                // An empty first password is refused with a message on NewPassword1 and changes
                // nothing, so the same ticket is used again next.
                Assert.Contains("\"PropertyCode\":\"NewPassword1\",\"Message\":\"Pleasetypeinyourpassword\"", Post(typeof(MyAccountView), "DORESETPASSWORD", form.Replace("{0}", "")));
                string reset = Post(typeof(MyAccountView), "DORESETPASSWORD", form.Replace("{0}", "Silver-Creek-7720"));
                Assert.True(reset.Contains("\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true"), reset);
                // The new password now signs the user in through Membership.
                Assert.True(Membership.ValidateUser(username, "Silver-Creek-7720"));
            }
            finally
            {
                listener.Stop();
                Settings(accountBefore, urlBefore);
            }
        }

        [Fact]
        public void SignupMailIsKeptByTheMailServerWithTheLinkToTheSite()
        {
            // The first rows' notification account sends to the mail server of tools/mail.sh, which keeps it in obj/mail.
            string email = "nell" + Guid.NewGuid().ToString("N").Substring(0, 6) + "@example.org";
            // The signup sends its mail through the notification account of the first rows, not
            // through this test's listener.
            Assert.Contains("\"WasSuccessful\":true", Post(typeof(PublicLeadInquiryView), "SIGNUPSELF", "{\"Firstname\":\"Nell\",\"Lastname\":\"Park\",\"EmailAddress\":\"" + email + "\"}"));
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "tools", "mail.sh"))) root = root.Parent;
            // Single requires exactly one kept message addressed to this run's unique address.
            string mail = Directory.GetFiles(Path.Combine(root.FullName, "obj", "mail", "new")).Select(File.ReadAllText).Single(x => x.Contains("To: " + email));
            Assert.Contains("href=\"http://localhost:8080/forms/account/register/id/?id=", mail);
        }

        [Fact]
        public void FirstRowsNotificationAccountSavesFromItsScreen()
        {
            // Email Accounts' Save and Close checks the from address (the admin's join to the account is made there).
            Saved(() => EmailAccount.App.Update(EmailAccount.App.Get(new Guid("a5b0c1d2-0000-4000-8000-000000000501"))));
        }

        [Fact]
        public void ResetSuccessPageGivesItsLinkUnderTheNameTheFormReads()
        {
            // RESETPASSWORDSUCCESSFORM's template reads {{AdminLink}}.
            string success = Post(typeof(MyAccountView), "RESETPASSWORDSUCCESS", "{\"Location\":\"/portal\"}");
            Assert.True(success.Contains("\"AdminLink\":\"\\u003cahref=\\u0027/portal\\u0027\\u003e"), success);
        }
    }
}
