/*
 * Drives view commands through the HTTP handler that web.config registers for
 * GalsanexFramework.ashx, the way a browser would post them. Answer serializes the view, command,
 * parameters and optional modifiers into a query string, sends it through a fresh handler with the
 * administrator as the user, and returns the response text. Action parses that text as JSON and
 * fails the test if it holds a FailureMessage. Rows and NewAddress build on Action.
 * HttpContext.Current is set only for the length of each request.
 */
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
    /// Screens whose state or tab names a member by string: the person's Family tab,
    /// People Utilities' Remove Unused Addresses, and the tabs and links that name a view's command. Each an
    /// action request to the handler that Galsanex.Platform.Web's web.config registers for GalsanexFramework.ashx,
    /// signed in as the administrator, on the replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class NamedMemberScreenTests
    {
        /// <summary>
        /// Runs once, before any helper builds an HttpContext, and gives the app domain the
        /// physical path (the test's base directory) and the virtual root "/" that ASP.NET reads
        /// when no web host has set them.
        /// </summary>
        static NamedMemberScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's output folder until a parent holds
            // Galsanex.Platform.Web/web.config; if none does, dir reaches null at the root and the
            // next check throws.
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            // Single throws unless exactly one httpHandlers add entry has this path.
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            // With throwOnError set, a type name that can't be resolved throws instead of
            // returning null; each call makes a new handler instance.
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        /// <summary>
        /// Use Answer instead when the response is not JSON, or when a failure is what the test
        /// checks for.
        /// </summary>
        static Dictionary<string, object> Action(string view, string command, object parameters, object modifiers = null)
        {
            var output = Answer(view, command, parameters, modifiers);
            var result = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(output);
            // The raw response is the assertion message, so a failing run shows the handler's own
            // error text.
            Assert.False(result.ContainsKey("FailureMessage"), output);
            return result;
        }

        static string Answer(string view, string command, object parameters, object modifiers = null)
        {
            var json = new JavaScriptSerializer();
            // For example, view "AddressView" with command "NEW" is sent as View
            // "Galsanex.Platform.Application.Views.AddressView, Galsanex.Platform.Application";
            // modifiers such as paging and search are appended only when given.
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(modifiers)));
            var output = new StringWriter();
            // The response writes into output, so the handler's answer is read back as plain text.
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // Code run by the handler may read HttpContext.Current rather than the context it is
            // passed; the finally block clears it even when the request throws, so the next test
            // does not see it.
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            // Cast throws if an item is not a dictionary, but passes null items through as null.
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static string NewAddress(string street)
        {
            // The NEW record already carries the new AddressID, so the key returned at the end is
            // the one that the save used.
            var address = Rows(Action("AddressView", "NEW", new { })).First();
            address["Address1"] = street;
            address["City"] = "Albany";
            address["Region"] = "NY";
            address["PostalCode"] = "12207";
            Assert.True((bool)((Dictionary<string, object>)Action("AddressView", "SAVENEWANDCLOSE", address)["Validations"])["WasSuccessful"]);
            return (string)address["AddressID"];
        }

        [Fact]
        public void APersonWithNoFamilyIsSaidToHaveNone()
        {
            // First throws if no person with the last name Administrator is on the first page of
            // 25.
            var admin = Rows(Action("PersonView", "GRID", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "Lastname", "Administrator" } } })).First();
            // Single requires the Family tab to answer exactly one row for the person.
            var tab = Rows(Action("FamilyView", "ForPerson", new { PersonID = admin["PersonID"] })).Single();
            Assert.True((bool)tab["NoFamily"]);
        }

        [Fact]
        public void UnusedAddressesRemoved()
        {
            // Joined to no one, so People Utilities' Remove Unused Addresses deletes it.
            var address = NewAddress("4 Quarry Lane");
            // The command's outcome is reported only through the Message in its Validations.
            var removed = (Dictionary<string, object>)Action("PersonUtilityView", "UNUSEDADDRESSES", new { })["Validations"];
            Assert.Contains("Deleted", (string)removed["Message"]);
            // Reading back a deleted address may answer null rows; filtering them out lets the
            // check pass whether the list is empty or holds only nulls.
            Assert.Empty(Rows(Action("AddressView", "EDIT", new { AddressID = address })).Where(r => r != null));
        }

        [Fact]
        public void SystemClassTabsListTheirRecords()
        {
            // System Class's edit form: each tab asks its view for FORSYSTEMCLASS with the class's
            // ID under the column the tab maps it to; the Person class (10) owns the admin's address join.
            // (Left out: ContactView, whose forms ask Address for a system class the first rows lack, and
            // EvaluationMatrixJoinView, whose forms need a current term.)
            var tabs = new Dictionary<string, string> {
                { "AlertView", "ParentSystemClassID" }, { "RecurrenceRuleView", "ParentSystemClassID" }, { "TagJoinView", "ParentSystemClassID" },
                { "TaskJoinView", "ParentSystemClassID" }, { "ApplicationRolePermissionView", "ParentSystemClassID" }, { "PhoneNumberJoinView", "ParentSystemClassID" },
                { "DonorProfileJoinView", "ParentSystemClassID" }, { "PunishmentView", "ParentSystemClassID" }, { "EmailView", "ParentSystemClassID" },
                { "WorkflowStateView", "ParentSystemClassID" }, { "DocumentJoinView", "ParentSystemClassID" }, { "NoteView", "ParentSystemClassID" },
                { "TemplateView", "TemplateSystemClassID" }, { "MultiPartFormRequestView", "ParentSystemClassID" },
                { "ActivityView", "ParentSystemClassID" }, { "MetaDataValueView", "ParentSystemClassID" }, { "EmailAddressView", "ParentSystemClassID" },
                { "SimpleLogView", "ParentSystemClassID" }, { "PaymentView", "ParentSystemClassID" },
                { "OccurrenceView", "ParentSystemClassID" }, { "TaskView", "ParentSystemClassID" }, { "PaymentSubscriptionView", "ParentSystemClassID" },
                { "DonationView", "ParentSystemClassID" }, { "DonationRecurTemplateView", "ParentSystemClassID" }, { "LeadContractLineItemView", "ParentSystemClassID" },
                { "InvoiceView", "OwnerSystemClassID" }, { "ExportMapView", "SystemClassID" }, { "MultiPartFormView", "SystemClassID" } };
            // Each view gets the Person class ID 10 under its own column; these calls only have to
            // answer without a FailureMessage.
            foreach (var tab in tabs)
                Action(tab.Key, "FORSYSTEMCLASS", new Dictionary<string, object> { { tab.Value, 10 } }, new { Start = 0, Limit = 25 });
            // AttendanceView is asked twice, once for each column that can name a system class.
            Action("AttendanceView", "FORSYSTEMCLASS", new { ParentSystemClassID = 10 }, new { Start = 0, Limit = 25 });
            Action("AttendanceView", "FORSYSTEMCLASS", new { AttendeeParentSystemClassID = 10 }, new { Start = 0, Limit = 25 });
            // Only the address join has a check on its content, since the administrator's address
            // makes at least one row.
            Assert.NotEmpty(Rows(Action("AddressJoinView", "FORSYSTEMCLASS", new { ParentSystemClassID = 10 }, new { Start = 0, Limit = 25 })));
        }

        [Fact]
        public void TheCommandsTabsAndLinksNameAnswer()
        {
            // An address's tab lists the donor profile that uses it as its override.
            var address = NewAddress("9 Linden Court");
            // The profile's DonorProfileID comes from the NEW record, so the comparison below can
            // use it after saving.
            var profile = Rows(Action("DonorProfileView", "NEW", new { })).First();
            profile["CalculatedGivingName"] = "The Linden Family";
            profile["OverrideAddressID"] = address;
            Action("DonorProfileView", "SAVENEWANDCLOSE", profile);
            // Single holds because the address was just made and no other profile uses it as an
            // override.
            Assert.Equal(profile["DonorProfileID"], Rows(Action("DonorProfileView", "FORADDRESS", new { OverrideAddressID = address }, new { Start = 0, Limit = 25 })).Single()["DonorProfileID"]);

            // Random IDs match no record, so these commands must answer an empty list rather than
            // a failure.
            Assert.Empty(Rows(Action("DonorProfileView", "FOREMAILADDRESS", new { OverrideEmailAddressID = Guid.NewGuid() }, new { Start = 0, Limit = 25 })));
            Assert.Empty(Rows(Action("DonorProfileView", "FORPHONENUMBER", new { OverridePhoneNumberID = Guid.NewGuid() }, new { Start = 0, Limit = 25 })));
            Assert.Empty(Rows(Action("FeedbackProviderView", "FORFEEDBACKRECEIVER", new { FeedbackReceiverID = Guid.NewGuid() }, new { Start = 0, Limit = 25 })));
            Assert.Empty(Rows(Action("AttendanceView", "TRUANCYFORATTENDEE", new { AttendeeID = Guid.NewGuid(), IsCleared = false }, new { Start = 0, Limit = 25 })));
            var registration = Guid.NewGuid().ToString();
            // The form echoes back the RegistrationID it was given, even one that no record has.
            Assert.Equal(registration, Rows(Action("StudentAssessmentView", "EDITINIFRAME", new { RegistrationID = registration })).Single()["RegistrationID"]);
            // The gradebook's Switch to Entry View shows its course's grades, as ByCourse does.
            Assert.Contains("The course is not setup for grading yet!", Answer("GradingView", "BYGRADEBOOK", new { CourseID = Guid.NewGuid() }));
        }
    }
}
