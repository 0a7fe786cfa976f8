/*
 * Runs the framework handler as a visitor who has not signed in would, and checks the JSON text it
 * writes. View asks for a view's description and Run calls one of its commands with JSON
 * parameters. Both name the view by its type's assembly-qualified name and go through
 * AnonymousRequest. The static constructor sets the application paths before any request is built.
 * Every space is removed from the output, so the expected fragments are written without spaces.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.Views
{
    public class ViewsTests
    {
        // As in Admin/AdminViewsTests: outside a web host Mono's System.Web reads settings only
        // when the application's path is known.
        static ViewsTests()
        {
            // The application's physical path is the folder the test binaries run from, and its
            // virtual root is "/".
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A framework request from a visitor who has not signed in, as the site hands it to the handler.</summary>
        static string AnonymousRequest(string query)
        {
            var output = new StringWriter();
            // The file name is empty, and the URL names the handler. The query string carries the
            // view or action. The response writes into the StringWriter, whose text is returned
            // once the handler ends.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", query), new HttpResponse(output));
            // An identity with an empty name and no roles gives the handler a User that is set but
            // not signed in.
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            // The finally clears the ambient context even when the handler throws, so no test sees
            // another test's context.
            try { new GalsanexFrameworkHandler().ProcessRequest(HttpContext.Current); }
            finally { HttpContext.Current = null; }
            // Spaces inside values go too: the label "What is your First Name?" is matched below
            // as "WhatisyourFirstName?".
            return output.ToString().Replace(" ", "");
        }

        static string View(Type view)
        {
            // The view is sent as a JSON object, {"View":"<assembly-qualified name>"}, URL-encoded
            // as the view parameter.
            return AnonymousRequest("view=" + HttpUtility.UrlEncode("{\"View\":\"" + view.AssemblyQualifiedName + "\"}"));
        }

        static string Run(Type view, string command, string parameters)
        {
            // Command is placed in the JSON by plain concatenation, so it must contain no quotes
            // or backslashes. The parameters JSON travels as its own query parameter.
            string action = "{\"View\":\"" + view.AssemblyQualifiedName + "\",\"Command\":\"" + command + "\"}";
            return AnonymousRequest("action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode(parameters));
        }

        [Fact]
        public void PublicReferenceFormIsServedToAVisitorWithItsFieldsStatesAndActions()
        {
            string json = View(typeof(PublicReferenceRequestView));

            // The description holds the NiceName field with its label, and quoted NEWFORM and
            // SUBMITREFERENCE names.
            Assert.DoesNotContain("\"Failure\":true", json);
            Assert.Contains("\"NiceName\":{\"Text\":\"WhatisyourFirstName?\"}", json);
            Assert.Contains("\"NEWFORM\"", json);
            Assert.Contains("\"SUBMITREFERENCE\"", json);
        }

        [Fact]
        public void ReferenceFormOpenedWithoutARequestIdOffersNoEntry()
        {
            // no id: nothing is looked up, and the answer is cut to the view's own fields
            string json = Run(typeof(PublicReferenceRequestView), "NEW", "{}");

            // An empty parameters object gives a single row with both entry flags false, and the
            // call still succeeds.
            Assert.Contains("\"List\":[{\"ShowTextEntry\":false,\"ShowDocumentEntry\":false}]", json);
            Assert.Contains("\"Success\":true", json);
        }

        [Fact]
        public void ReferenceSubmittedWithoutARequestIdIsRefused()
        {
            string json = Run(typeof(PublicReferenceRequestView), "SUBMITREFERENCE", "{\"Firstname\":\"Ada\"}");

            // The refusal comes back as a Failure flag plus the message, with its spaces removed.
            Assert.Contains("\"Failure\":true", json);
            Assert.Contains("UnabletosaveReference.Pleaserefreshthepage.", json);
        }

        [Fact]
        public void PublicRecurringGiftChangeIsServedWithTheCrudViewItEmbeds()
        {
            // building DonationRecurTemplateView (a CrudViewBase) looks up its app logic's Delete(Guid, bool)
            string json = View(typeof(PublicDonationChangeRecurView));

            Assert.DoesNotContain("\"Failure\":true", json);
            Assert.Contains("DonationRecurTemplateView,Galsanex.Platform.Application", json);
            Assert.Contains("\"MAIN\"", json);
        }

        [Fact]
        public void AViewNotMarkedPublicAsksAVisitorToSignIn()
        {
            string json = View(typeof(ClientSettingView));

            // The answer carries the Login and Security flags, and none of the view's setting
            // names.
            Assert.Contains("\"Login\":true", json);
            Assert.Contains("\"Security\":true", json);
            Assert.DoesNotContain("EnableNonBinaryGenderOption", json);
        }
    }
}
