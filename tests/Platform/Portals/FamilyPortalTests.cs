/*
 * Drives the portal's pages end to end. Records are saved as admin through each data object's
 * Update, and membership users are created so people can sign in. Requests are then sent through
 * GalsanexFrameworkHandler as the signed-in user, and the JSON or page text it writes is checked.
 * As wraps a direct call in a temporary HttpContext for a named user, Run sends an action request
 * (view, command and JSON parameters), and View sends a view request. Many assertions strip spaces
 * from the output first, so their expected strings are written without spaces, such as
 * "Fieldtrippermission".
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using System.Web.Security;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Views.Portals.Donor;
using Xunit;

namespace Galsanex.Tests.Platform.Portals
{
    /// <summary>
    /// The portal's pages for a signed-in guardian and a signed-in donor, as the framework handler
    /// serves them, on records made through the platform's data objects.
    /// </summary>
    public class FamilyPortalTests
    {
        /// <summary>
        /// Sets the application paths once, so contexts and worker requests can be built without a
        /// web host.
        /// </summary>
        static FamilyPortalTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>Runs code as the given user, with a request of its own.</summary>
        static T As<T>(string userName, Func<T> action)
        {
            // Each call gets a fresh context for the given user, and finally clears
            // HttpContext.Current even when the action throws.
            var context = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "portal/", "", new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            HttpContext.Current = context;
            try { return action(); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>Saves a new record through its data object's logic, as the views do, and gives its id.</summary>
        static Guid Save(Func<Guid, ParameterDictionary, ValidationResultCollection> update, string primaryKey, object values)
        {
            // Values come from the anonymous object's properties. A primary key is generated only
            // when the caller gave none, so the helper can also save under a known id, as the user
            // record does.
            var changes = new ParameterDictionary(values);
            if (!changes.ContainsKey(primaryKey)) changes[primaryKey] = Guid.NewGuid();
            var id = (Guid)changes[primaryKey];
            // Saves always run as admin, whoever the test later signs in as.
            var result = As("admin", () => update(id, changes));
            // On failure the assertion message lists each property code with its message.
            Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().Select(x => x.PropertyCode + ": " + x.Message)));
            return id;
        }

        /// <summary>A person who can sign in: membership user and the platform's user record.</summary>
        static Guid NewPersonWithUser(string firstname, string lastname, out string userName)
        {
            // The person is saved first so its id can go on the user record.
            var personId = Save(Person.App.Update, "PersonID", new { Firstname = firstname, Lastname = lastname });
            // A random user name keeps membership users unique across runs.
            userName = "portal-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            MembershipCreateStatus status;
            // The membership user's provider key, cast to Guid, becomes the platform user's
            // UserID, linking the sign-in account to the person.
            var member = Membership.CreateUser(userName, "Pw7$Orchard-Gate", userName + "@example.org", "why?", "because", true, Guid.NewGuid(), out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            Save((id, changes) => User.App.Update(id, changes), "UserID", new { UserID = (Guid)member.ProviderUserKey, PersonID = personId, UserName = userName, Active = true });
            return personId;
        }

        static Guid RoleType(string code)
        {
            // Reuses a role type with the given code if one exists, else saves a new default,
            // active one. This keeps repeated runs from adding another STUDENT, GUARDIAN or DONOR.
            var existing = As("admin", () => ApplicationRoleType.App.Search().PagedData.FirstOrDefault(x => x.ApplicationRoleCode == code));
            if (existing != null) return existing.ApplicationRoleTypeID;
            return Save(ApplicationRoleType.App.Update, "ApplicationRoleTypeID", new { ApplicationRoleCode = code, Title = code, Default = true, Order = 1, Active = true });
        }

        /// <summary>A framework action request from the signed-in user, as the portal's scripts send it.</summary>
        static string Run(string userName, Type view, string command, object parameters = null)
        {
            var output = new StringWriter();
            // The action is JSON naming the view by assembly-qualified type name, plus the
            // command. Parameters, when given, are serialized to JSON, and both go URL-encoded
            // into the query string.
            string action = "{\"View\":\"" + view.AssemblyQualifiedName + "\",\"Command\":\"" + command + "\"}";
            string query = "action=" + HttpUtility.UrlEncode(action) + (parameters == null ? "" : "&parameters=" + HttpUtility.UrlEncode(new JavaScriptSerializer().Serialize(parameters)));
            // A worker request, so the request has the address that the saves' activity log keeps.
            var context = new HttpContext(new SimpleWorkerRequest("GalsanexFramework.ashx", query, output));
            context.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            HttpContext.Current = context;
            // Flush pushes the buffered response into output before the context is dropped, so the
            // returned string holds it.
            try { new GalsanexFrameworkHandler().ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        /// <summary>A framework view request from the signed-in user, as the portal's scripts send it.</summary>
        static string View(string userName, Type view)
        {
            var output = new StringWriter();
            // Unlike Run, a plain HttpRequest for a localhost URL and an HttpResponse over the
            // writer are used, and only the view parameter is sent.
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", "view=" + HttpUtility.UrlEncode("{\"View\":\"" + view.AssemblyQualifiedName + "\"}")), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            HttpContext.Current = context;
            try { new GalsanexFrameworkHandler().ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        [Fact]
        public void GuardiansFormTabsListHerOutstandingFormAndRequest()
        {
            string userName;
            var guardian = NewPersonWithUser("Maria", "Lindqvist", out userName);
            // The Person system class id, used wherever records attach to people by class.
            int personClass = new Person().GetSystemClassId();
            string due = DateTime.Today.AddDays(14).ToString("yyyy-MM-dd");
            // The form, an instance due in 14 days, a join naming the guardian on that instance,
            // and a request batch for her make up what her form tabs should list.
            var form = Save(MultiPartForm.App.Update, "MultiPartFormID", new { Title = "Health Form", SystemClassID = personClass, RequireSignature = false, SignaturesAllowed = "Any", PaymentsAllowed = MultiPartFormsPaymentsAllowedPickList.Check });
            var instance = Save(MultiPartFormInstance.App.Update, "MultiPartFormInstanceID", new { MultiPartFormID = form, Description = "Field trip permission", DueDate = due });
            Save(MultiPartFormInstanceJoinPerson.App.Update, "MultiPartFormInstanceJoinPersonID", new { MultiPartFormInstanceID = instance, PersonID = guardian, Title = "Parent" });
            // The batch is made for the one guardian, with a fixed display name and empty
            // per-person values from the lambdas.
            var batch = As("admin", () => MultiPartFormRequestBatch.App.CreateOrAddToBatch(null, new PersonForPersonMPFRequestBatchType().MPFRequestBatchTypeID, false, "Parent info", "Parent Contact Update", form,
                new System.Collections.Generic.List<Guid> { guardian }, personClass, (id, b, f) => "Maria Lindqvist", id => new ParameterDictionary(), due, true, null, null, null, null));
            Assert.True(batch.WasSuccessful);

            // As the guardian, FORGUARDIAN must list the instance by its description, and
            // FORLOGGEDIN exactly one request under its public title.
            string forms = Run(userName, typeof(MultiPartFormInstanceView.NiceView), "FORGUARDIAN").Replace(" ", "");
            Assert.Contains("\"Description\":\"Fieldtrippermission\"", forms);
            string requests = Run(userName, typeof(MultiPartFormRequestView.NiceView), "FORLOGGEDIN").Replace(" ", "");
            Assert.Contains("\"Count\":1", requests);
            Assert.Contains("\"PublicDisplayTitle\":\"ParentContactUpdate\"", requests);
        }

        [Fact]
        public void GuardiansChildrenTabListsHerStudents()
        {
            string userName;
            var guardian = NewPersonWithUser("Maria", "Lindqvist", out userName);
            // Role types are fetched or made before the loop, so both children share them.
            var studentRole = RoleType("STUDENT");
            var guardianRole = RoleType("GUARDIAN");
            foreach (var name in new[] { "Oskar", "Elsa" })
            {
                var child = Save(Person.App.Update, "PersonID", new { Firstname = name, Lastname = "Lindqvist" });
                Save(Student.App.Update, "StudentID", new { PersonID = child, StudentIdentification = "S-" + Guid.NewGuid().ToString("N").Substring(0, 8), ApplicationRoleTypeID = studentRole });
                // Each child is saved as a person and a student, then joined to the guardian as
                // her legal, active ward.
                Save(Guardian.App.Update, "GuardianID", new { PersonID = guardian, GuardianOfPersonID = child, LegalGuardian = true, ApplicationRoleTypeID = guardianRole, Active = true, Order = 1 });
            }

            // WARDS must list both children titled "surname, first name". With spaces stripped,
            // "Lindqvist, Oskar" reads "Lindqvist,Oskar".
            string json = Run(userName, typeof(GuardianView.NiceView), "WARDS").Replace(" ", "");
            Assert.Contains("\"Count\":2", json);
            Assert.Contains("\"GuardianOfPersonTitle\":\"Lindqvist,Oskar\"", json);
            Assert.Contains("\"GuardianOfPersonTitle\":\"Lindqvist,Elsa\"", json);
        }

        [Fact]
        public void MyAccountAddsAnAddressTypedOnOneLine()
        {
            string userName;
            var person = NewPersonWithUser("Lena", "Ek", out userName);
            int personClass = new Person().GetSystemClassId();
            var json = new JavaScriptSerializer();
            // NEW returns one blank row in its List. Its AddressJoinID and AddressTypeID are sent
            // back so the save fills that row.
            var row = ((System.Collections.ArrayList)json.Deserialize<System.Collections.Generic.Dictionary<string, object>>(Run(userName, typeof(MyAccountAddressJoinNiceView), "NEW", new { ParentID = person, ParentSystemClassID = personClass, ShowQuickAdd = "On" }))["List"])
                .Cast<System.Collections.Generic.Dictionary<string, object>>().Single();
            // A random house number makes the street differ between runs, so the grid check finds
            // this address and not an earlier one.
            string street = new Random().Next(100, 9999) + " Oak Court";
            // FastString carries the whole address on one line. The save must split it so that the
            // grid's title reads it back unchanged.
            var quickAdd = new { ShowQuickAdd = "On", AddressJoinID = row["AddressJoinID"], FastString = street + ", Springfield, IL 62707", ParentID = person, ParentSystemClassID = personClass, AddressTypeID = row["AddressTypeID"] };
            string saved = Run(userName, typeof(MyAccountAddressJoinNiceView), "SAVE", quickAdd);
            // The raw output is the assertion message, so a failure shows what came back.
            Assert.True(saved.Contains("\"WasSuccessful\":true"), saved);

            string list = Run(userName, typeof(MyAccountAddressJoinNiceView), "GRID", new { ParentID = person, ParentSystemClassID = personClass });
            Assert.True(list.Contains("\"AddressTitle\":\"" + street + ", Springfield, IL 62707\""), list);
        }

        [Fact]
        public void DonorsHistoryListsHerGifts()
        {
            string userName;
            var donor = NewPersonWithUser("Henrik", "Berg", out userName);
            int personClass = new Person().GetSystemClassId();
            // The gift reaches the donor through a profile joined to her person under the DONOR
            // role.
            var profile = Save(DonorProfile.App.Update, "DonorProfileID", new { CalculatedGivingName = "Henrik Berg", DonateAnonymously = false });
            Save(DonorProfileJoin.App.Update, "DonorProfileJoinID", new { DonorProfileID = profile, ParentID = donor, ParentSystemClassID = personClass, ApplicationRoleTypeID = RoleType("DONOR"), ReceiveCommunication = true, Default = true });
            // One 250 gift dated 20 days ago.
            Save(Donation.App.Update, "DonationID", new { DonationType = "Gift", ParentID = donor, ParentSystemClassID = personClass, DonorProfileID = profile, DonatedOn = DateTime.Today.AddDays(-20), Amount = 250m, GivingName = "Henrik Berg" });

            // MAIN must count exactly one donation. "250" and "Gift" are only checked to appear
            // somewhere in the output.
            string json = Run(userName, typeof(DonationHistoryView), "MAIN").Replace(" ", "");
            Assert.Contains("\"Count\":1", json);
            Assert.Contains("250", json);
            Assert.Contains("Gift", json);
        }

        [Fact]
        public void DonorSeesTheDonorsTab()
        {
            string userName;
            var donor = NewPersonWithUser("Henrik", "Berg", out userName);
            var profile = Save(DonorProfile.App.Update, "DonorProfileID", new { CalculatedGivingName = "Henrik Berg", DonateAnonymously = false });
            Save(DonorProfileJoin.App.Update, "DonorProfileJoinID", new { DonorProfileID = profile, ParentID = donor, ParentSystemClassID = new Person().GetSystemClassId(), ApplicationRoleTypeID = RoleType("DONOR"), ReceiveCommunication = true, Default = true });
            // Activates the portal tab with this fixed id, as admin, before the donor asks for her
            // portal.
            Assert.True(As("admin", () => PortalTab.App.UpdateOrCreate(new Guid("E34EDC4D-9EFA-4555-A586-7990A4F2263D"), null, true, null)).WasSuccessful);

            // The user's portal view must name the donor portal view's type.
            Assert.Contains("Views.DonorPortalView,", View(userName, typeof(UserPortalView)));
        }

        /// <summary>
        /// IsNotBlank hides an item while its value is blank: the student's assignment calendar waits for a term
        /// (it was drawn for none), as a form's Previous waits for a step before it (IsNotNull).
        /// </summary>
        [Fact]
        public void NotBlankItemsAreHiddenWhileTheirValueIsBlank()
        {
            // The POPULATE entry of the StudentAssignmentCalendar item must be followed by a
            // DataAwareness on TermID of type hide.
            Assert.Matches("StudentAssignmentCalendar[^{}]*\"POPULATE\".*?\"DataAwareness\":{\"PropertyName\":\"TermID\",\"Type\":\"hide\"}", View("admin", typeof(StudentPortalView)));
        }

        [Fact]
        public void PortalSetupsActivateAllSwitchesOnEveryTab()
        {
            // ACTIVATEALL runs as admin and its output must carry no failure message.
            string json = Run("admin", typeof(PortalSetupView), "ACTIVATEALL").Replace(" ", "");
            Assert.DoesNotContain("FailureMessage", json);
            // Afterwards every tab in the portal's full shape must be found by its id, with the
            // tab title as the failure message.
            Assert.All(As("admin", () => Portal.App.GetFullPortalTabShape()), tab => Assert.True(As("admin", () => PortalTab.App.Get(tab.PortalTabID)) != null, tab.Title));
        }

        [Fact]
        public void AssessmentPeriodJoinsOfferTheEnrollmentQuery()
        {
            // The view's output must offer EnrollmentDeepSearch among
            // RegistrationJoinAssessmentPeriod's system filters.
            Assert.Contains("RegistrationJoinAssessmentPeriod+SystemFilters, Galsanex.Platform.Application|EnrollmentDeepSearch", View("admin", typeof(RegistrationJoinAssessmentPeriodView)));
        }

        [Fact]
        public void GuardianMadeInRelatedPeopleSeesHerChildsRequest()
        {
            string userName;
            var guardian = NewPersonWithUser("Astrid", "Berglund", out userName);
            var child = Save(Person.App.Update, "PersonID", new { Firstname = "Emil", Lastname = "Berglund" });
            var mother = Save(RelativeType.App.Update, "RelativeTypeID", new { Title = "Mother" });
            var form = Save(MultiPartForm.App.Update, "MultiPartFormID", new { Title = "Allergy Update", SystemClassID = new Person().GetSystemClassId(), RequireSignature = false, SignaturesAllowed = "Any", PaymentsAllowed = MultiPartFormsPaymentsAllowedPickList.Check });

            var json = new JavaScriptSerializer();
            // MANAGEDNEW gives the blank relation row for the child. Its values are filled with
            // the guardian, the relative type and Guardian, then sent back through
            // SAVENEWANDCLOSE.
            var join = json.Deserialize<System.Collections.Generic.Dictionary<string, object>>(Run("admin", typeof(PersonJoinView), "MANAGEDNEW", new { PersonID = child }));
            var values = ((System.Collections.ArrayList)join["List"]).Cast<System.Collections.Generic.Dictionary<string, object>>().Single();
            values["OtherPersonID"] = guardian.ToString();
            values["RelativeTypeID"] = mother.ToString();
            values["Guardianship"] = "Guardian";
            Assert.Contains("\"WasSuccessful\":true", Run("admin", typeof(PersonJoinView), "SAVENEWANDCLOSE", values));
            // The generate call's output is not checked. Its effect is checked below, where the
            // request must show up for the guardian.
            Run("admin", typeof(MultiPartFormRequestBatchTypePeopleSendToGuardiansView), "DOGENERATE", new { MultiPartFormID = form, BatchTitle = "Allergies", BatchPublicDisplayTitle = "Allergy Update", DueDate = DateTime.Today.AddDays(14).ToString("yyyy-MM-dd"), IsRequired = true, SendAlerts = false, TargetIDs = new[] { child } });

            // Signed in as the guardian, her requests must include the child's under its public
            // title.
            string requests = Run(userName, typeof(MultiPartFormRequestView.NiceView), "FORLOGGEDIN").Replace(" ", "");
            Assert.Contains("\"PublicDisplayTitle\":\"AllergyUpdate\"", requests);
        }

        [Fact]
        public void ChildsPermanentContactsShowTheGuardiansAddressPhoneAndEmail()
        {
            var guardian = Save(Person.App.Update, "PersonID", new { Firstname = "Ingrid", Lastname = "Holm" });
            var child = Save(Person.App.Update, "PersonID", new { Firstname = "Nils", Lastname = "Holm" });
            var mother = Save(RelativeType.App.Update, "RelativeTypeID", new { Title = "Mother" });
            // The join marks the guardian as both guardian and emergency contact of the child.
            Save(PersonJoin.App.Update, "PersonJoinID", new { PersonID = guardian, OtherPersonID = child, RelativeTypeID = mother, IsGuardian = true, IsEmergency = true });
            int personClass = new Person().GetSystemClassId();
            string street = "12 Oak St " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Address, phone and email are built as composites on the guardian, each set as her
            // default.
            var address = AddressJoin.App.NewComposite(guardian, personClass);
            address.Address1 = street; address.City = "Springfield"; address.Region = "IL"; address.PostalCode = "62701"; address.CountryCode = "US"; address.Default = true;
            var phone = PhoneNumberJoin.App.NewComposite(guardian, personClass);
            phone.Number = "555-0102"; phone.Default = true;
            var email = EmailAddress.App.NewComposite(guardian, personClass);
            email.Email = "ingrid.holm@example.org"; email.Default = true; email.ParentID = guardian; email.ParentSystemClassID = personClass;
            // The three results are combined with +, so one success check covers all three saves.
            var saved = As("admin", () => AddressJoin.App.UpdateComposite(address) + PhoneNumberJoin.App.UpdateComposite(phone) + EmailAddress.App.UpdateComposite(email));
            Assert.True(saved.WasSuccessful, string.Join("; ", saved.GetItems().Select(x => x.PropertyCode + ": " + x.Message)));

            // Read from the child's side, the summary must hold exactly one contact, carrying the
            // guardian's default address, phone and email titles.
            var contact = As("admin", () => PersonJoin.App.GetListBothSidesForSummary(child)).Single();
            Assert.Equal(street + ", Springfield, IL 62701", contact.DefaultAddressTitle);
            Assert.Equal("555-0102", contact.DefaultPhoneNumberTitle);
            Assert.Equal("ingrid.holm@example.org", contact.DefaultEmailAddressTitle);
        }
    }
}
