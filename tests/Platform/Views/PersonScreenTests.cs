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
    /// The people screen (PersonView) as the admin pages' scripts drive it: its list, then a new
    /// person saved, read back and deleted, each an action request to the handler that Galsanex.Platform.Web's
    /// web.config registers for GalsanexFramework.ashx, signed in as the administrator, on the
    /// replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class PersonScreenTests
    {
        const string View = "Galsanex.Platform.Application.Views.PersonView, Galsanex.Platform.Application";
        const string JoinView = "Galsanex.Platform.Application.Views.PersonJoinView, Galsanex.Platform.Application";

        static PersonScreenTests()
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

        /// <summary>An action, or with a method a layout's reaction (the layout's command as its LayoutCommand), to the handler; its answer.</summary>
        static Dictionary<string, object> Action(string command, object parameters, object modifiers = null, string view = View, string reaction = null)
        {
            var json = new JavaScriptSerializer();
            var query = (reaction == null ? "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = view, Command = command }))
                                          : "reaction=" + HttpUtility.UrlEncode(json.Serialize(new { View = view, LayoutCommand = command, MethodName = reaction })))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(modifiers)));
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(result.ContainsKey("FailureMessage") && result["FailureMessage"] != null, output.ToString());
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
        public void PeopleListAndAPersonAddedAndDeleted()
        {
            // The list: the administrator's own person is on it.
            var list = Action("GRID", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "Lastname", "Administrator" } } });
            Assert.True((int)list["Total"] >= 1);

            var person = First(Action("NEW", new { }));
            var id = (string)person["PersonID"];
            person["Firstname"] = "Grace";
            person["Lastname"] = "";
            Assert.False(Saved(Action("SAVENEWANDCLOSE", person)));
            Assert.Null(First(Action("EDIT", new { PersonID = id })));

            person["Lastname"] = "Hopper";
            Assert.True(Saved(Action("SAVENEWANDCLOSE", person)));
            Assert.Equal("Hopper", First(Action("EDIT", new { PersonID = id }))["Lastname"]);

            Assert.True(Saved(Action("DELETE", new { PersonID = id, Confirmed = true })));
            Assert.Null(First(Action("EDIT", new { PersonID = id })));
        }

        /// <summary>A filter condition on a person's Lastname (Filters & Queries, Built-In Field) takes text: its form's reaction answers the string value box.</summary>
        [Fact]
        public void AFilterConditionOnLastnameTakesText()
        {
            var answer = First(Action("NEWFORM", new { PropertyName = "Lastname", OperatingOnType = typeof(Galsanex.Platform.Application.Person).AssemblyQualifiedName },
                null, "Galsanex.Platform.Application.Views.FilterConditionView, Galsanex.Platform.Application", "UpdatePropertyType"));
            Assert.Equal("string", answer["PropertyType"]);
        }

        /// <summary>A filter condition on people opens its Aggregate Filter and Filter lists: the pick lists take the condition's table as the form posts it, a type name.</summary>
        [Fact]
        public void AFilterConditionOnPeopleOpensItsFilterLists()
        {
            var json = new JavaScriptSerializer();
            foreach (var pickList in new[] { typeof(Galsanex.Platform.Application.AggregateFilterPickList), typeof(Galsanex.Platform.Application.Filter.FilterPickList) })
            {
                var output = new StringWriter();
                var query = "picklist=" + HttpUtility.UrlEncode(json.Serialize(new { Type = pickList.AssemblyQualifiedName, Parameters = new { OperatingOnType = typeof(Galsanex.Platform.Application.Person).AssemblyQualifiedName } }));
                var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
                context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
                HttpContext.Current = context;
                try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
                finally { HttpContext.Current = null; }
                var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
                Assert.True(result.ContainsKey("List") && !result.ContainsKey("FailureMessage"), pickList.Name + ": " + output);
            }
        }

        /// <summary>A filter on people, X or ((A and B)): the doubly wrapped pair is one group, its last condition not read again after it.</summary>
        [Fact]
        public void AFilterTakesADoublyWrappedPairAsOneGroup()
        {
            var conditions = new List<Galsanex.Platform.Application.FilterCondition.Full> {
                new Galsanex.Platform.Application.FilterCondition.Full { PropertyName = "Lastname", Conditional = "Equals", Value = "X", Operator = "And" },
                new Galsanex.Platform.Application.FilterCondition.Full { PropertyName = "Firstname", Conditional = "Equals", Value = "A", Operator = "Or", OpeningParens = 2 },
                new Galsanex.Platform.Application.FilterCondition.Full { PropertyName = "Nickname", Conditional = "Equals", Value = "B", Operator = "And", ClosingParens = 2 } };
            var filter = new Galsanex.Platform.Application.Filter { Title = "Wrapped", OperatingOnType = typeof(Galsanex.Platform.Application.Person).AssemblyQualifiedName };
            Assert.Equal(2, Galsanex.Platform.Application.Filter.App.ToWhereConditionGroup(filter, conditions, null).Count);
        }

        /// <summary>A public filter on people (Filters & Queries, New, its table chosen as the list gives it, a type name) is on the filter provider's list of filters for people (only a number was read there, so the list was always empty).</summary>
        [Fact]
        public void APublicFilterOnPeopleIsOnTheFilterListForPeople()
        {
            const string FilterView = "Galsanex.Platform.Application.Views.FilterView, Galsanex.Platform.Application";
            var filter = First(Action("NEW", new { }, view: FilterView));
            filter["Title"] = "People " + DateTime.Now.Ticks;
            filter["OperatingOnType"] = "Galsanex.Platform.Application.Person, Galsanex.Platform.Application";
            filter["IsPublic"] = true;
            Assert.True(Saved(Action("SAVENEWANDCLOSE", filter, view: FilterView)));
            var list = Galsanex.Common.Lib.Linq.FilterProviderHelper.Provider.GetFilterList(new[] { typeof(Galsanex.Platform.Application.Person) });
            Assert.Contains(list, f => f.Key == new Guid((string)filter["FilterID"]));
        }

        [Fact]
        public void RelatedPeopleShowTheRelativeFromTheStudentsSide()
        {
            var ids = new List<Guid>();
            foreach (var name in new[] { "Ada", "Anne" })
            {
                var person = First(Action("NEW", new { }));
                person["Firstname"] = name;
                person["Lastname"] = "Lovelace";
                Assert.True(Saved(Action("SAVENEWANDCLOSE", person)));
                ids.Add(new Guid((string)person["PersonID"]));
            }
            // As Quick Add Student keeps it: the parent on the PersonID side, the student on the other.
            var join = First(Action("NEW", new { }, null, JoinView));
            join["PersonID"] = ids[1];
            join["OtherPersonID"] = ids[0];
            join["RelativeTypeID"] = Galsanex.Platform.Application.RelativeType.App.Get("Parent").RelativeTypeID;
            Assert.True(Saved(Action("SAVENEWANDCLOSE", join, null, JoinView)));

            var row = First(Action("FULL", new { PersonID = ids[0] }, new { Start = 0, Limit = 25 }, JoinView));
            Assert.Equal("Anne Lovelace", row["OtherPersonTitle"]);
            Assert.Equal(ids[1].ToString(), row["OtherPersonID"]);
        }

        [Fact]
        public void AddRelatedPersonTakesTheChosenPersonsGender()
        {
            var gus = First(Action("NEW", new { }));
            gus["Firstname"] = "Gus";
            gus["Lastname"] = "Grant";
            gus["Gender"] = "M";
            Assert.True(Saved(Action("SAVENEWANDCLOSE", gus)));
            // What Add Related Person's form reads once Related Person is chosen: the gender its Relation list asks with.
            var info = First(Action("MANAGEDNEWFORM", new { OtherPersonID = gus["PersonID"] }, null, JoinView, "GetOtherPersonInfo"));
            Assert.Equal("M", info["OtherPersonGender"]);
            Assert.Equal(false, info["OtherPersonMissingGender"]);
        }

        /// <summary>Mark as Not Dup for B and A, after A and B were marked, stores nothing more under B (the pair was stored again from B's side).</summary>
        [Fact]
        public void MarkingAPairNotDuplicateFromTheOtherSideStoresNoSecondRecord()
        {
            const string Merge = "Galsanex.Platform.Application.Views.PersonView+MergeView, Galsanex.Platform.Application";
            var ids = new List<string>();
            foreach (var name in new[] { "Ann", "Bea", "Cy" })
            {
                var person = First(Action("NEW", new { }));
                person["Firstname"] = name;
                person["Lastname"] = "Twin";
                Assert.True(Saved(Action("SAVENEWANDCLOSE", person)));
                ids.Add((string)person["PersonID"]);
            }
            Assert.True(Saved(Action("MARKNOTDUP", new { PersonID = ids[1], OtherPersonID = ids[2], Confirmed = true }, null, Merge)));
            Assert.True(Saved(Action("MARKNOTDUP", new { PersonID = ids[0], OtherPersonID = ids[1], Confirmed = true }, null, Merge)));
            Assert.True(Saved(Action("MARKNOTDUP", new { PersonID = ids[1], OtherPersonID = ids[0], Confirmed = true }, null, Merge)));

            var underB = Galsanex.Platform.Application.NotDuplicate.App.GetByParentID(new Guid(ids[1]), null);
            Assert.Equal(new[] { new Guid(ids[2]) }, underB.Select(x => x.OtherID.Value).ToArray());
        }

        /// <summary>Pictures' Import of an archive holding a person's picture and a file that is no picture saves the one and lists the other (the other stopped the whole import).</summary>
        [Fact]
        public void PictureImportSavesThePictureAndListsTheFileThatIsNone()
        {
            var person = First(Action("NEW", new { }));
            person["Firstname"] = "Pia";
            person["Lastname"] = "Picture";
            Assert.True(Saved(Action("SAVENEWANDCLOSE", person)));
            var zip = new MemoryStream();
            using (var archive = new System.IO.Compression.ZipArchive(zip, System.IO.Compression.ZipArchiveMode.Create, true))
            {
                using (var entry = archive.CreateEntry(person["PersonID"] + ".png").Open())
                    new System.Drawing.Bitmap(4, 4).Save(entry, System.Drawing.Imaging.ImageFormat.Png);
                using (var entry = new StreamWriter(archive.CreateEntry("notes.txt").Open()))
                    entry.Write("no picture");
            }

            var json = new JavaScriptSerializer();
            var output = new StringWriter();
            var context = new HttpContext(new LeadScreenTests.UploadRequest("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views.PictureView, Galsanex.Platform.Application", Command = "DOUPLOAD" }))
                + "&parameters={}", output, "pictures.zip", zip.ToArray(), "ZipFile")) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            var answer = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(answer.ContainsKey("FailureMessage"), output.ToString());
            Assert.Equal("1 pictures were imported<br/>Some errors occurred:Invalid ID: notes.txt", ((Dictionary<string, object>)answer["Validations"])["Message"]);
        }
    }
}
