/*
 * Drives the Galsanex framework handler with a view declared here, StudentGradeView, and checks
 * what the handler writes back; a last test serializes a menu tree directly. Request builds an
 * HttpContext around the given query string, runs GalsanexFrameworkHandler.ProcessRequest on it
 * and returns the text written to the response. A "view=" query asks for a view's configuration.
 * An "action=" query, together with "parameters=", runs one of the view's states. The static
 * constructor has to run before any request is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Xunit;

namespace Galsanex.Tests.Admin
{
    /// <summary>
    /// Returns the same two items whatever key it is given; the first test expects "Ninth" to reach
    /// the client inside the served configuration.
    /// </summary>
    public class GradePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem> { new PickListItem("Ninth", "9"), new PickListItem("Tenth", "10") };
        }
    }

    /// <summary>A view declared as the platform declares its own.</summary>
    [PublicView]
    public class StudentGradeView : ViewConfiguration
    {
        /// <summary>
        /// The first test looks for the nice name and its tooltip text in the served JSON.
        /// </summary>
        [DataField, NiceName("Student Name", tooltip: "As enrolled"), Sortable(true)]
        public string Name { get; set; }

        [DataField, PicklistField(PicklistName = typeof(GradePickList), Mode = PicklistMode.Dropdown)]
        public string Grade { get; set; }

        public StateConfiguration Grid
        {
            // The second test runs this state by its Command, "GRID". The lambda builds one row
            // from the posted Grade parameter, so {"Grade":"9"} gives Name "Ada 9", which is the
            // text that test looks for.
            get { return new StateConfiguration { Command = "GRID", LayoutCommand = "GRIDFORM", Method = MethodConfiguration.LambdaMethod(p => new List<object> { new { Name = "Ada " + p["Grade"], Grade = p["Grade"] } }) }; }
        }

        public LayoutConfiguration GridForm
        {
            // Its LayoutCommand matches the Grid state's LayoutCommand, and the first test expects
            // "GRIDFORM" in the configuration.
            get { return new FormConfiguration { LayoutCommand = "GRIDFORM", Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("Name") } }; }
        }
    }

    public class AdminViewsTests
    {
        // Outside a web host Mono's System.Web reads settings only when the application's
        // path is known; the tests' own folder stands for the site.
        static AdminViewsTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        static string Request(string query)
        {
            var output = new StringWriter();
            // The context is both set as HttpContext.Current and passed in, so anything that reads
            // HttpContext.Current during the request sees this request. The finally clears it even
            // when the handler throws, so no later test inherits it.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/framework.ashx", query), new HttpResponse(output));
            try { new GalsanexFrameworkHandler().ProcessRequest(HttpContext.Current); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        [Fact]
        public void HandlerServesTheConfigurationOfTheRequestedView()
        {
            // The view is named by its assembly-qualified type name inside a URL-encoded JSON
            // object.
            string json = Request("view=" + HttpUtility.UrlEncode("{\"View\":\"" + typeof(StudentGradeView).AssemblyQualifiedName + "\"}"));

            // attributes reach the client under the names the views write (NiceName, not NiceNameAttribute)
            Assert.Contains("\"NiceName\":{", json.Replace(" ", ""));
            Assert.Contains("\"Student Name\"", json);
            Assert.Contains("\"As enrolled\"", json);
            Assert.Contains("\"GRIDFORM\"", json);
            // a static picklist carries its items, and the client is told the written mode name
            Assert.Contains("\"Ninth\"", json);
            Assert.Contains("\"static\"", json);
        }

        [Fact]
        public void HandlerRunsTheRequestedStateWithTheGivenParameters()
        {
            string action = "{\"View\":\"" + typeof(StudentGradeView).AssemblyQualifiedName + "\",\"Command\":\"GRID\"}";
            // The parameters object is what the Grid lambda receives as p, so p["Grade"] is "9".
            string json = Request("action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode("{\"Grade\":\"9\"}"));

            Assert.Contains("Ada 9", json);
            // Spaces are stripped so the check holds whatever spacing the serializer uses.
            Assert.DoesNotContain("\"Failure\":true", json.Replace(" ", ""));
        }

        [Fact]
        public void MenuGroupsWithoutChildrenAreLeftOutOfTheTreeSentToTheClient()
        {
            var root = new TreeNode { Title = "Root" };
            var people = new TreeNode { Title = "People", HideIfNoChildren = true };
            people.AddChild(new TreeNode { Title = "Students", Command = "GRID", ViewTypeFullyQualified = "V, A" });
            root.AddChild(people);
            root.AddChild(new TreeNode { Title = "Empty Group", HideIfNoChildren = true });
            // Inner has no children and hides itself. Nested Empty therefore has only a hidden
            // child, and the test expects it to be left out as well.
            root.AddChild(new TreeNode { Title = "Nested Empty", HideIfNoChildren = true, Children = { new TreeNode { Title = "Inner", HideIfNoChildren = true } } });

            string json = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(root);

            Assert.Contains("Students", json);
            Assert.DoesNotContain("Empty Group", json);
            Assert.DoesNotContain("Nested Empty", json);
            // The serialized tree is expected to carry no SecureWith member at all.
            Assert.DoesNotContain("SecureWith", json);
        }
    }
}
