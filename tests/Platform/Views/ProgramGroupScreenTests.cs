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
    /// The program groups screen (Students / Other / Program Groups, ProgramGroupView) as the admin
    /// pages' scripts drive it: a new group from its new form, saved, read back and deleted, each an
    /// action request to the handler that Galsanex.Platform.Web's web.config registers for GalsanexFramework.ashx,
    /// signed in as the administrator, on the replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class ProgramGroupScreenTests
    {
        const string View = "Galsanex.Platform.Application.Views.ProgramGroupView, Galsanex.Platform.Application";

        static ProgramGroupScreenTests()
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

        static Dictionary<string, object> Action(string command, object parameters, object modifiers = null)
        {
            var json = new JavaScriptSerializer();
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View, Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(modifiers)));
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        static Dictionary<string, object> First(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().FirstOrDefault();
        }

        static bool Saved(Dictionary<string, object> result)
        {
            var validations = (Dictionary<string, object>)result["Validations"];
            return (bool)validations["WasSuccessful"];
        }

        [Fact]
        public void AProgramGroupAddedWithANewKeyAndDeleted()
        {
            // The new form carries the new group's key, so the save is not refused for an empty one.
            var group = First(Action("NEW", new { }));
            var id = (string)group["ProgramGroupID"];
            Assert.NotEqual(Guid.Empty, new Guid(id));
            group["Title"] = "Upper School";
            group["Abbreviation"] = "US";
            Assert.True(Saved(Action("SAVENEWANDCLOSE", group)));
            Assert.Equal("Upper School", First(Action("EDIT", new { ProgramGroupID = id }))["Title"]);

            Assert.True(Saved(Action("DELETE", new { ProgramGroupID = id, Confirmed = true })));
            Assert.Null(First(Action("EDIT", new { ProgramGroupID = id })));
        }
    }
}
