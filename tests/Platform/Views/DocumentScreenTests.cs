/*
 * Runs the framework handler in-process. The static constructor points System.Web at the test
 * output folder. Action packs a view type, a command and its parameters as JSON into a query
 * string, runs one request as the administrator with no roles, and returns the raw response text.
 * The test first creates a new document type and then saves a document of that type.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.Views
{
    /// <summary>
    /// My Documents' New form as its Save sends it to the framework handler, signed in as the
    /// administrator on localhost: a document with no file is refused on its field.
    /// </summary>
    public class DocumentScreenTests
    {
        static DocumentScreenTests()
        {
            // Gives the AppDomain an application path and the root virtual path, which System.Web
            // reads when a request is built outside a host. The static constructor runs once,
            // before either helper is used.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        static string Action(Type view, string command, object parameters)
        {
            var output = new StringWriter();
            var json = new JavaScriptSerializer();
            // The view goes by its assembly-qualified name so the handler can load the type. Both
            // JSON values are URL-encoded into the query string.
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = view.AssemblyQualifiedName, Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters));
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // Set for code that reads the static context, and cleared in finally so that a
            // throwing request does not leave it in place for later tests.
            HttpContext.Current = context;
            try { new GalsanexFrameworkHandler().ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        [Fact]
        public void ANewDocumentWithNoFileIsRefusedOnItsField()
        {
            var type = Guid.NewGuid();
            // The title takes the first eight hex digits of the new key (the "N" format has no
            // hyphens), which keeps it apart from other runs.
            Assert.Contains("\"WasSuccessful\":true", Action(typeof(DocumentTypeView), "SAVENEWANDCLOSE", new { DocumentTypeID = type, Title = "Letters " + type.ToString("N").Substring(0, 8) }));

            var saved = Action(typeof(DocumentView), "SAVEPRIVATENEWANDCLOSE", new { DocumentID = Guid.NewGuid(), Title = "", DocumentTypeID = type });
            // The save must answer with a validation on the File property, not with a failure
            // message.
            Assert.DoesNotContain("FailureMessage", saved);
            Assert.Contains("\"PropertyCode\":\"File\"", saved);
        }
    }
}
