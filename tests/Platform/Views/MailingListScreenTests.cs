using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Xunit;

namespace Galsanex.Tests.Platform.Views
{
    /// <summary>
    /// The people screen's Sync with MailChimp (PersonSyncMailChimpView: prepare, sync, confirm)
    /// on a list of the account that web.config's key names, each an action request to the handler
    /// that Galsanex.Platform.Web's web.config registers for GalsanexFramework.ashx, signed in as the administrator,
    /// on the replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class MailingListScreenTests
    {
        static MailingListScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        static Dictionary<string, object> Action(string view, string command, object parameters)
        {
            var json = new JavaScriptSerializer();
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters));
            // A worker request, so the request has the address that a donation's activity log keeps.
            var output = new StringWriter();
            var context = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("GalsanexFramework.ashx", query, output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static Dictionary<string, object> Validations(Dictionary<string, object> result)
        {
            return (Dictionary<string, object>)result["Validations"];
        }

        /// <summary>A new record of the view, filled and saved with the given command; its key.</summary>
        static string Add(string view, string key, object fill, string command = "SAVENEWANDCLOSE", object open = null)
        {
            var record = Rows(Action(view, open == null ? "NEW" : "MAIN", open ?? new { })).First();
            var json = new JavaScriptSerializer();
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, command, record);
            Assert.True((bool)Validations(result)["WasSuccessful"], json.Serialize(result));
            return (string)record[key];
        }

        [Fact]
        public void APersonWithAnEmailIsSyncedToAListAndASegment()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Edith", Lastname = stamp });
            Add("EmailAddressView", "EmailAddressID", new { ParentID = person, ParentSystemClassID = 10, Email = "edith" + stamp + "@school.test", Default = true });
            // Lists are made on MailChimp's own site; the stand-in's account gets one here.
            var list = Galsanex.Common.MailChimp.Lib.General.GetManager().AddList("Parents " + stamp).Id;

            var prepared = Rows(Action("PersonSyncMailChimpView", "PREPARE", new { SyncMailChimp = new[] { new { PersonID = person, Confirmed = true } } })).Single();
            prepared["ListId"] = list;
            prepared["SegmentName"] = "Grade 5";
            var sync = Rows(Action("PersonSyncMailChimpView", "SYNC", prepared)).Single();
            // The review lists her as one to add, not as one already in the list and segment.
            Assert.Equal(1, ((System.Collections.ICollection)sync["Added"]).Count);
            Assert.Empty((System.Collections.ICollection)sync["Misses"]);
            Assert.Equal("Parents " + stamp, sync["ListName"]);
            Assert.True((bool)Validations(Action("PersonSyncMailChimpView", "PERFORMSYNC", sync))["WasSuccessful"]);

            Assert.Equal(new[] { "edith" + stamp + "@school.test" }, Galsanex.Common.MailChimp.Lib.UserManager.GetUsersInList(list).Select(x => x.Email));
        }
    }
}
