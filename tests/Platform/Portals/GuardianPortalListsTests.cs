/*
 * Runs the portal's list commands end to end, in process, the way browser scripts reach the
 * framework handler. Each request serializes a view type name and a command into an action query
 * string and runs the handler under a built HttpContext whose principal carries the given user
 * name. The JSON written to the response is then read back. Setup uses the admin's screen commands
 * (Add, Run) or direct data-object updates (Save, run under a separate admin context) to build a
 * program, year, term, course, enrolled student and related guardian. Assertions then run as new
 * membership users linked to those people. Client settings a test changes are put back in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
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
using Galsanex.Platform.Application.Views.Portals.ExtendedCare;
using Xunit;

namespace Galsanex.Tests.Platform.Portals
{
    /// <summary>
    /// The portal lists a signed-in guardian and student read (Children, Assessment Snapshots,
    /// School Directory, Extended Care, Financial's invoices), and the admin's Send Signup Link to
    /// Parents that brings the guardian in, as the framework handler serves them, on a child enrolled
    /// in a course through the admin screens' requests.
    /// </summary>
    public class GuardianPortalListsTests
    {
        static GuardianPortalListsTests()
        {
            // System.Web's runtime reads these AppDomain keys for the application's physical and
            // virtual paths; setting them to the test binaries folder and the root gives it an
            // application to run in outside a hosted site.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// One serializer serves every request and response. Untyped JSON objects come back as
        /// Dictionary&lt;string, object&gt;, and arrays come back as non-generic collections, hence
        /// the IEnumerable casts and Cast calls throughout.
        /// </summary>
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own tick-count suffix.
        /// Appending it to titles and last names keeps one test's rows apart from earlier rows in
        /// the same database, which the Single() lookups rely on.
        /// </summary>
        readonly string Stamp = DateTime.Now.Ticks.ToString();

        /// <summary>A framework action request from the user, as the admin screens' and portal's scripts send it.</summary>
        static string Run(string userName, string view, string command, object parameters)
        {
            var output = new StringWriter();
            // The view is named by assembly-qualified type name under the Views namespace. Nested
            // types use the '+' form, as in "GradebookStudentProgressView+NiceView", and portal
            // views add their sub-namespace, as in "Portals.ExtendedCare.…".
            string action = Json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command });
            // Both action and parameters travel URL-encoded in the query string of a request to
            // the handler's path. The HttpResponse writes into the StringWriter, so the whole
            // answer can be read back as text.
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", "action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode(Json.Serialize(parameters))), new HttpResponse(output));
            // Only the identity's name is set and the role list is empty, so whatever the handler
            // does for this user follows from the name alone.
            context.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            // Code that reads HttpContext.Current during the request sees this request. It is
            // cleared in finally so the next call starts without one.
            HttpContext.Current = context;
            try { new GalsanexFrameworkHandler().ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            // Any answer carrying a FailureMessage fails the test, with the full body as the
            // message. Callers such as the declined-payment test therefore rely on their expected
            // error arriving under a different key.
            Assert.False(output.ToString().Contains("FailureMessage"), output.ToString());
            return output.ToString();
        }

        static List<Dictionary<string, object>> Rows(string userName, string view, string command, object parameters)
        {
            // Takes the answer's "List" property and returns its items as dictionaries. An answer
            // with no List key throws KeyNotFoundException, and an empty list gives an empty
            // result, which later First() or Single() calls reject.
            return ((System.Collections.IEnumerable)Json.Deserialize<Dictionary<string, object>>(Run(userName, view, command, parameters))["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        /// <summary>The admin screen's new record, filled and saved; its key.</summary>
        static string Add(string view, string key, object fill, string command = "SAVENEWANDCLOSE")
        {
            // The screen's NEW command supplies a blank record with its defaults. Its first row is
            // the record that gets filled and sent back.
            var record = Rows("admin", view, "NEW", new { }).First();
            // Round-tripping the fill through JSON turns an anonymous object, including nested
            // ones, into a dictionary of JSON-shaped values. Each entry then overwrites or adds
            // the field of the same name.
            foreach (var field in Json.Deserialize<Dictionary<string, object>>(Json.Serialize(fill))) record[field.Key] = field.Value;
            // The command defaults to SAVENEWANDCLOSE. Callers pass another one, such as
            // SaveNewWithMeta, where a screen saves that way.
            var saved = Json.Deserialize<Dictionary<string, object>>(Run("admin", view, command, record));
            // A save passes only when the answer's Validations.WasSuccessful is true. The whole
            // answer is the failure message.
            Assert.True((bool)((Dictionary<string, object>)saved["Validations"])["WasSuccessful"], Json.Serialize(saved));
            // The key is read from the record that was sent, not from the answer. It must
            // therefore have come from NEW's record or from the fill.
            return (string)record[key];
        }

        /// <summary>Runs code as the administrator, with a request of its own.</summary>
        static T AsAdmin<T>(Func<T> action)
        {
            // SimpleWorkerRequest gives a request without a web server, just enough for an
            // HttpContext. Its output goes to a StringWriter that is thrown away.
            var context = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            // The action's result is returned from inside the try, so the context is cleared even
            // when the action throws.
            try { return action(); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>Saves a record through its data object's logic as the admin; its id.</summary>
        static Guid Save(Func<Guid, ParameterDictionary, ValidationResultCollection> update, string primaryKey, object values)
        {
            var changes = new ParameterDictionary(values);
            // A caller that passes its own key keeps it, as UserFor does with the membership
            // user's key. Otherwise a new Guid is added, so the record is created under an id
            // known in advance.
            if (!changes.ContainsKey(primaryKey)) changes[primaryKey] = Guid.NewGuid();
            var id = (Guid)changes[primaryKey];
            // The id goes to the update both as its argument and inside the changes. The update
            // runs under the admin context.
            var result = AsAdmin(() => update(id, changes));
            // The failure message joins every validation message with "; " so all of them show at
            // once.
            Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().Select(x => x.Message)));
            return id;
        }

        /// <summary>Sets a client setting as the client settings screen does; the value it had.</summary>
        static TValue Setting<TValue, TSetting>(TValue value) where TSetting : Galsanex.Platform.Application.ClientSettingBase<TValue, TSetting>
        {
            // The old value is read and the new one written inside one admin context. The old
            // value is returned so callers can pass it back to this method in a finally block.
            return AsAdmin(() => { var old = Galsanex.Platform.Application.ClientSettingBase<TValue, TSetting>.GetValue(); Galsanex.Platform.Application.ClientSettingBase<TValue, TSetting>.SetValue(value); return old; });
        }

        /// <summary>A sign-in for the person: membership user and the platform's user record; its user name.</summary>
        static string UserFor(string personId)
        {
            // "portal-" plus the first ten hex digits of a new Guid gives a fresh, unique-enough
            // user name for each call.
            var userName = "portal-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            MembershipCreateStatus status;
            // The membership user is created approved and keyed by a new Guid. The status is
            // checked next, because CreateUser reports failure through it rather than by throwing.
            var member = Membership.CreateUser(userName, "Pw7$Orchard-Gate", userName + "@example.org", "why?", "because", true, Guid.NewGuid(), out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            // The platform's user record takes the membership user's ProviderUserKey as its UserID
            // and links it to the person. This ties the new sign-in to the person whose portal
            // lists the test then reads.
            Save((id, changes) => User.App.Update(id, changes), "UserID", new { UserID = (Guid)member.ProviderUserKey, PersonID = new Guid(personId), UserName = userName, Active = true });
            return userName;
        }

        /// <summary>A child enrolled in a course of the current term, with her guardian; the ids.</summary>
        Dictionary<string, string> EnrolledChild()
        {
            var ids = new Dictionary<string, string>();
            var program = Add("ProgramView", "ProgramID", new { Title = "Grade " + Stamp, Abbreviation = "G", Active = true });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + Stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            // The assessment period's id is made here so that the term's nested period and the
            // course's AssessmentPeriodsSelections name the same period.
            var period = Guid.NewGuid().ToString();
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + Stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = period, AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + Stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            // A default credit type is saved before the course. Its key is not kept.
            Add("CreditTypeView", "CreditTypeID", new { Title = "Standard " + Stamp, Default = true });
            ids["Child"] = Add("PersonView", "PersonID", new { Firstname = "Ivy", Lastname = "Quill " + Stamp });
            var student = Add("StudentView", "StudentID", new { PersonID = ids["Child"] });
            // The admission is filled by hand rather than with Add because its key is not needed.
            // AlsoEnroll asks the save to create the enrollment that FORSTUDENT finds below.
            var admission = Rows("admin", "AdmissionView", "NEW", new { }).First();
            foreach (var f in new Dictionary<string, object> { { "StudentID", student }, { "AdmittedTermID", term }, { "AdmittedProgramID", program }, { "ClassOfID", Add("ClassOfView", "ClassOfID", new { Title = "Class of " + Stamp }) }, { "AlsoEnroll", true } })
                admission[f.Key] = f.Value;
            // Unlike Add, this save's Validations are not checked. Only Run's FailureMessage check
            // guards it.
            Run("admin", "AdmissionView", "SAVENEWANDCLOSE", admission);
            ids["Course"] = Add("CourseView", "CourseID", new { Title = "Botany " + Stamp, TermID = term, ProgramID = program, Credits = 1, AssessmentPeriodsSelections = period });
            // The student is new, so the first enrollment FORSTUDENT returns is the one this
            // admission made.
            var enrollment = ids["Enrollment"] = (string)Rows("admin", "EnrollmentView", "FORSTUDENT", new { StudentID = student }).First()["EnrollmentID"];
            Run("admin", "RegistrationView", "ADD", new { CourseID = ids["Course"], EnrollmentID = enrollment });
            // The course is new, so its only registration is the one just added. FORCOURSE is used
            // because ADD's answer is not read.
            ids["Registration"] = (string)Rows("admin", "RegistrationView", "FORCOURSE", new { CourseID = ids["Course"] }).First()["RegistrationID"];
            ids["Term"] = term;
            ids["Year"] = year;
            ids["Program"] = program;
            // The guardian as a related person of the child (her parent): its guardian record follows.
            ids["Guardian"] = Add("PersonView", "PersonID", new { Firstname = "Rose", Lastname = "Quill " + Stamp });
            // The join links the guardian to the child with a fixed relative type and IsGuardian
            // set. This is what later makes her a guardian in the portal lists.
            Save(PersonJoin.App.Update, "PersonJoinID", new { PersonID = new Guid(ids["Guardian"]), OtherPersonID = new Guid(ids["Child"]), RelativeTypeID = new Guid("A5B0C1D2-0000-4000-8000-000000000401"), IsGuardian = true });
            return ids;
        }

        [Fact]
        public void GuardianAndStudentSeeTheReleasedSnapshotOfTheCourse()
        {
            var ids = EnrolledChild();
            // The course's gradebook on a letter scale, 88 of 100 points typed for the child and the
            // gradebook's Quick Snapshot: its grade is the scale's B.
            var scale = Save(GradebookScaleTemplate.App.Update, "GradebookScaleTemplateID", new { Title = "Letters " + Stamp, Active = true });
            foreach (var grade in new[] { "A", "B" })
                Save(GradebookScaleItemTemplate.App.Update, "GradebookScaleItemTemplateID", new { GradebookScaleTemplateID = scale, Abbreviation = grade, AtLeast = grade == "A" ? 90m : 80m, WhenEntered = 85m, Active = true });
            var gradebook = Save(Gradebook.App.Update, "GradebookID", new { CourseID = new Guid(ids["Course"]), GradebookScaleTemplateID = scale, Title = "Botany", UseGradebookCategories = false });
            var entry = Save(GradebookEntry.App.Update, "GradebookEntryID", new { GradebookID = gradebook, Title = "Leaf Project", GradingType = "Points", TotalPoints = 100 });
            string shown, scaleTitle, points, percentage, error;
            // The out values and the method's own result are not checked. The snapshot and the
            // portal rows that follow show whether the score was stored.
            AsAdmin(() => RegistrationJoinGradebookEntry.App.TryToUpdateFromGradebook(entry, new Guid(ids["Registration"]), "88", out shown, out scaleTitle, out points, out percentage, out error));
            // The Quick Snapshot is what the portal's progress lists read. Without it the guardian
            // would have no released snapshot to see.
            Assert.True(AsAdmin(() => GradebookStudentProgress.App.SaveQuickSnapshot(new Guid(ids["Course"]))).WasSuccessful);

            var guardian = UserFor(ids["Guardian"]);
            // FORGUARDIAN takes no parameters and works from the signed-in guardian alone. She has
            // one child in one course, so exactly one row is expected.
            var row = Rows(guardian, "GradebookStudentProgressView+NiceView", "FORGUARDIAN", new { }).Single();
            Assert.Equal("Botany " + Stamp, row["CourseTitle"]);
            Assert.Equal("B", row["LatestGrade"]);
            // The course's snapshots for this registration. Only one snapshot was saved, so
            // Single() holds.
            var all = Rows(guardian, "GradebookStudentProgressView+NiceView", "STUDENTCOURSESNAPSHOTS", new { CourseID = ids["Course"], RegistrationID = ids["Registration"] }).Single();
            Assert.Equal("B", all["Grade"]);
            var detail = Rows(guardian, "GradebookStudentProgressView+NiceView", "STUDENTSNAPSHOTDETAIL", new { GradebookStudentProgressItemID = all["GradebookStudentProgressItemID"] }).Single();
            // 88 points of 100 gives a percentage display of "88".
            Assert.Equal("88", detail["PercentageDisplay"]);

            // The child's own sign-in reads the same grade through FORSTUDENT.
            var student = Rows(UserFor(ids["Child"]), "GradebookStudentProgressView+NiceView", "FORSTUDENT", new { }).Single();
            Assert.Equal("B", student["LatestGrade"]);
        }

        [Fact]
        public void GuardiansChildrenListNamesHerChildsLatestProgram()
        {
            var ids = EnrolledChild();
            // WARDS lists the signed-in guardian's children. LatestProgramTitle comes from the
            // program the admission named.
            var row = Rows(UserFor(ids["Guardian"]), "GuardianView+NiceView", "WARDS", new { }).Single();
            Assert.Equal("Grade " + Stamp, row["LatestProgramTitle"]);
        }

        [Fact]
        public void SendSignupLinkToParentsOffersTheEnrolledChildsGuardianAndPreviewsHerMarkersFilled()
        {
            var ids = EnrolledChild();
            // The guardian needs an email address before she can be offered a signup link. It is
            // added for her person, under Person's system class id.
            AsAdmin(() => EmailAddress.App.AddTo("rose.quill." + Stamp + "@example.org", new Guid(ids["Guardian"]), new Person().GetSystemClassId(), true));
            // GENERATEUSERCODESFORENROLLMENTS takes the enrollments chosen on the admin screen and
            // answers one form row. Its GenerateFor list names whom to send to.
            var form = Rows("admin", "PersonUserCodeView", "GENERATEUSERCODESFORENROLLMENTS", new { GenerateUserCodesForEnrollments = new[] { new { EnrollmentID = ids["Enrollment"] } } }).Single();
            // The only person offered for this enrollment is the child's guardian.
            Assert.Equal(ids["Guardian"], ((System.Collections.IEnumerable)form["GenerateFor"]).Cast<Dictionary<string, object>>().Single()["PersonID"]);
            // Preview First Email, with the first rows' School Office account: its window's Subject and BodyHtml.
            var preview = Rows("admin", "PersonUserCodeView", "PREVIEWFIRSTEMAIL", new { GenerateFor = form["GenerateFor"], EmailAccountID = "a5b0c1d2-0000-4000-8000-000000000501", Subject = "Join us", IntroText = "Dear {{Firstname}}, {{SignupLink}}" }).Single();
            Assert.Equal("Join us", preview["Subject"]);
            // Firstname is replaced by the guardian's first name. SignupLink becomes an anchor
            // whose href ends in ?id= followed by a 36-character Guid.
            Assert.Matches("Dear Rose, <a href=\"[^\"]+\\?id=[0-9a-f-]{36}\">", (string)preview["BodyHtml"]);
        }

        [Fact]
        public void GuardianFindsHerChildInTheSchoolDirectory()
        {
            var ids = EnrolledChild();
            // The school directory is read for the current term, so this test's term is made
            // current. The previous value is restored in finally.
            var current = Setting<Guid?, Galsanex.Platform.Application.ClientSettings.CurrentTerm>(new Guid(ids["Term"]));
            try
            {
                var guardian = UserFor(ids["Guardian"]);
                // MAIN filtered by this test's program lists both the child and her guardian, each
                // with a role description.
                var rows = Rows(guardian, "SchoolDirectoryView", "MAIN", new { ProgramID = ids["Program"] });
                Assert.Equal("Student", rows.Single(x => (string)x["PersonID"] == ids["Child"])["ApplicationRolesDescription"]);
                Assert.Equal("Guardian", rows.Single(x => (string)x["PersonID"] == ids["Guardian"])["ApplicationRolesDescription"]);
                // Adding ApplicationRoleCode STUDENT leaves only the child.
                Assert.Equal(ids["Child"], (string)Rows(guardian, "SchoolDirectoryView", "MAIN", new { ProgramID = ids["Program"], ApplicationRoleCode = "STUDENT" }).Single()["PersonID"]);
            }
            finally { Setting<Guid?, Galsanex.Platform.Application.ClientSettings.CurrentTerm>(current); }
        }

        /// <summary>A lead (Ada Byron) on a new program, year and workflow configuration, with her mother Anne as its guardian; the lead's key.</summary>
        string LeadWithGuardian(out string mother)
        {
            // Unlike EnrolledChild, this program is saved without Active.
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + Stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + Stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var workflow = Add("LeadWorkflowConfigurationForEnrollmentsView", "LeadWorkflowConfigurationID", new { Title = "Admissions " + Stamp });
            var phase = Add("LeadPhaseView", "LeadPhaseID", new { Title = "Initial Contact " + Stamp, Code = "initial.contact", Order = 1 });
            // The lead status belongs to the phase and has a fixed status type id.
            Add("LeadStatusView", "LeadStatusID", new { Title = "New Contact " + Stamp, Code = "initialcontact", LeadPhaseID = phase, LeadStatusTypeID = "a5b0c1d2-0000-4000-8000-000000000301", Order = 1 });
            // The workflow gets its phase through this join. The program join below then ties the
            // workflow to the program for this year's admissions configuration.
            Add("LeadWorkflowConfigurationJoinLeadPhaseView", "LeadWorkflowConfigurationJoinLeadPhaseID", new { LeadWorkflowConfigurationID = workflow, LeadPhaseID = phase });
            var configuration = Add("LeadEnrollmentConfigurationView", "LeadEnrollmentConfigurationID", new
            {
                Title = "Admissions " + Stamp, SuperTermID = year, BeginDate = "2026-01-01", ApplicationDueDate = "2026-03-01", TuitionInsuranceDueDate = "2026-04-01",
                EnrollmentContractDueDate = "2026-04-01", ReenrollmentContractDueDate = "2026-04-01", ClassSizeIdeal = 15, ClassSizeMax = 20
            });
            Add("LeadEnrollmentConfigJoinProgramForEnrollmentsView", "LeadEnrollmentConfigurationJoinProgramID", new { LeadEnrollmentConfigurationID = configuration, ProgramID = program, LeadWorkflowConfigurationID = workflow });
            // The lead is saved with an empty RelatedPersons list. The guardian is joined
            // afterwards through LeadJoinPerson.
            var lead = Add("LeadView", "LeadID", new { Firstname = "Ada", Lastname = "Byron " + Stamp, SuperTermID = year, ProgramID = program, RelatedPersons = new object[0] });
            mother = Add("PersonView", "PersonID", new { Firstname = "Anne", Lastname = "Byron " + Stamp });
            // The mother is linked to the lead as guardian with ReceiveCommunication set. This is
            // what lets her sign-in see the lead's portal rows.
            Save(LeadJoinPerson.App.Update, "LeadJoinPersonID", new { LeadID = new Guid(lead), PersonID = new Guid(mother), RelativeTypeID = new Guid("A5B0C1D2-0000-4000-8000-000000000401"), IsGuardian = true, ReceiveCommunication = true });
            return lead;
        }

        [Fact]
        public void GuardianSeesHerLeadsContractToFillOut()
        {
            string mother;
            var lead = LeadWithGuardian(out mother);
            // ReleaseToParents is set, so the contract shows in the guardian's portal list.
            Save(LeadContract.App.Update, "LeadContractID", new { LeadID = new Guid(lead), DateOfContract = "2026-03-01", DueDateOverride = "2026-04-01", ReleaseToParents = true });

            var contract = Rows(UserFor(mother), "LeadContractView", "FORLOGGEDIN", new { }).Single();
            // GridName is built as last name, comma, first name.
            Assert.Equal("Byron " + Stamp + ", Ada", contract["GridName"]);
            // The row's action opens the contract with the portal's VIEWFORPORTAL command, and its
            // button asks to fill it out.
            Assert.Equal("VIEWFORPORTAL", contract["CommandForAction"]);
            Assert.Contains("Fill Out Contract", (string)contract["AppButtonTitle"]);
        }

        /// <summary>My Inquiries &amp; Applications shows the lead's inquiry and application dates (never selected, so its Date of Inquiry and Date of Application stayed empty).</summary>
        [Fact]
        public void GuardiansInquiriesAndApplicationsShowTheirDates()
        {
            string mother;
            var lead = LeadWithGuardian(out mother);
            Save(LeadInquiry.App.Update, "LeadInquiryID", new { LeadID = new Guid(lead), DateOfInquiry = "2026-11-20" });
            Save(LeadApplication.App.Update, "LeadApplicationID", new { LeadID = new Guid(lead), DateOfApplication = "2026-12-15" });

            var row = Rows(UserFor(mother), "LeadView+NiceView", "FORLOGGEDIN", new { }).Single();
            // The dates come back as the same text that was saved, which a JSON date or an empty
            // value would not match.
            Assert.Equal("2026-11-20", row["DateOfInquiry"]);
            Assert.Equal("2026-12-15", row["DateOfApplication"]);
        }

        [Fact]
        public void GuardianEnrollsHerChildInASessionAndIsOfferedItsSignups()
        {
            var ids = EnrolledChild();
            // Three settings are changed for this test. Each old value is kept so finally can
            // restore it; that also undoes the change made partway through.
            var year = Setting<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>(new Guid(ids["Year"]));
            // Signing up for unapproved sessions is turned off and auto-approved sessions are
            // allowed. This makes the auto-approving session below the path under test.
            var any = Setting<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved>(false);
            var autoApproved = Setting<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved>(true);
            try
            {
                // The session turns on signups and AutoApproveSignups, so an enrollment from the
                // portal is approved as soon as it is saved.
                var session = Save(ExtendedCareSession.App.Update, "ExtendedCareSessionID", new { Title = "After School " + Stamp, Abbreviation = "AS", BeginDate = "2026-08-15", EndDate = "2027-06-15", SuperTermID = new Guid(ids["Year"]), SignupsEnabled = true, AutoApproveSignups = true, Active = true });
                // The child becomes an extended care participant with no session yet.
                var participant = Save(ExtendedCareParticipant.App.Update, "ExtendedCareParticipantID", new { PersonID = new Guid(ids["Child"]), Active = true });
                var guardian = UserFor(ids["Guardian"]);

                // Not in a session yet: her row offers to enroll; the enrollment form offers the session.
                var row = Rows(guardian, "Portals.ExtendedCare.PublicExtendedCareParticipantView", "MainSub", new { }).Single();
                // Her only row names her as the guardian's child. Having no session, it offers
                // NewForPortal.
                Assert.Equal("Child", row["Relation"]);
                Assert.Equal("NewForPortal", row["CommandForAction"]);
                var enroll = Rows(guardian, "Portals.ExtendedCare.PublicExtendedCareParticipantView", "NewForPortal", new { PersonID = ids["Child"] }).Single();
                // The session pick list is read as the admin with the enrollment form's own values
                // as parameters. It must offer this session.
                Assert.Contains(AsAdmin(() => new ExtendedCareSession.ExtendedCareSessionPickList().GetItems(new ParameterDictionary(enroll))), x => x.Value == session.ToString());
                enroll["ExtendedCareSessionID"] = session.ToString();
                // The guardian saves the enrollment form with the session chosen.
                Run(guardian, "Portals.ExtendedCare.PublicExtendedCareParticipantView", "SaveAndClose", enroll);

                // Enrolled (approved): her row names the session and opens its signups.
                row = Rows(guardian, "Portals.ExtendedCare.PublicExtendedCareParticipantView", "MainSub", new { }).Single();
                Assert.Equal("After School " + Stamp, row["ExtendedCareSessionTitle"]);
                // Once enrolled, the row's action changes from NewForPortal to EditForPortal,
                // which opens the session's signups.
                Assert.Equal("EditForPortal", row["CommandForAction"]);
                var signups = Rows(guardian, "Portals.ExtendedCare.PublicExtendedCareParticipantView", "EditForPortal", new { ExtendedCareParticipantID = row["ExtendedCareParticipantID"], ExtendedCareSessionID = row["ExtendedCareSessionID"] }).Single();
                Assert.Equal(true, signups["ExtendedCareParticipantActive"]);

                // With pre-approval only, the approved session is what the enrollment form offers.
                Setting<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved>(false);
                // With auto-approved sessions no longer allowed, the pick list for this
                // participant still offers the session, because her enrollment in it is approved.
                Assert.Contains(AsAdmin(() => new ExtendedCareSession.ExtendedCareSessionPickList().GetItems(new ParameterDictionary().AddTo("ExtendedCareParticipantID", participant))), x => x.Value == session.ToString());
            }
            finally
            {
                Setting<Guid?, Galsanex.Platform.Application.ClientSettings.SchoolDirectorySuperTermID>(year);
                Setting<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved>(any);
                Setting<bool, Galsanex.Platform.Application.ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved>(autoApproved);
            }
        }

        /// <summary>A Quick Signups window, single or multi, reads its configuration's title as ExtendedCareSessionTitle (its label had nothing after "for").</summary>
        [Fact]
        public void GuardiansSignupWindowsNameTheirSignupConfiguration()
        {
            var ids = EnrolledChild();
            // Today plus (8 minus the weekday number) is always a Monday two to eight days ahead.
            // On a Wednesday (3) that is 5 days later, and on a Monday (1) it is 7.
            var monday = DateTime.Today.AddDays(8 - (int)DateTime.Today.DayOfWeek);
            var session = Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "After School " + Stamp, Abbreviation = "AS", BeginDate = "2026-08-15", EndDate = "2027-06-15", SuperTermID = ids["Year"], SignupsEnabled = true, Active = true });
            // Occurrences are made weekly from that Monday until the Friday four days later, from
            // 15:00 to 18:00, on the days marked in ByDay.
            Run("admin", "ExtendedCareSessionView", "FinalizeOccurrences", new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "SystemClassID", 8001 }, { "BeginDate", monday.ToString("s") },
                { "UntilDateTime", monday.AddDays(4).ToString("s") }, { "BeginTime", "15:00" }, { "EndTime", "18:00" }, { "Frequency", "week" }, { "Interval", "1" }, { "ByDay", "{\"1\":true,\"3\":true}" } });
            // One signup configuration is saved for each signup model code, with the
            // SaveNewWithMeta command.
            foreach (var model in new[] { "Single Occurrence", "All Occurrences" })
                Add("ExtendedCareSessionSignupConfigView", "ExtendedCareSessionSignupConfigID", new { Title = model + " " + Stamp, ExtendedCareSessionID = session, SignupModelCode = model, AllowEndUserSignup = true, Active = true }, "SaveNewWithMeta");
            var participant = Save(ExtendedCareParticipant.App.Update, "ExtendedCareParticipantID", new { PersonID = new Guid(ids["Child"]), Active = true });
            // The child's enrollment in the session is saved straight away as approved, without
            // the portal's enrollment form.
            Save(ExtendedCareParticipantJoinExtendedCareSession.App.Update, "ExtendedCareParticipantJoinExtendedCareSessionID", new { ExtendedCareParticipantID = participant, ExtendedCareSessionID = new Guid(session), IsApproved = true });

            // As the guardian: Quick Signups' configurations, each opened with its SignupCommand and the portal's parameters.
            var guardian = UserFor(ids["Guardian"]);
            var summary = Rows(guardian, "Portals.ExtendedCare.PublicExtendedCareParticipantView", "EditForPortal", new { ExtendedCareParticipantID = participant, ExtendedCareSessionID = session }).Single();
            // Each configuration in the EditForPortal summary names the command that opens its
            // window. That command is sent to the signup view, and "command title" is recorded for
            // each window.
            var windows = ((System.Collections.IEnumerable)summary["ExtendedCareSessionSignupConfigs"]).Cast<Dictionary<string, object>>().Select(c => c["SignupCommand"] + " " + Rows(guardian, "Portals.ExtendedCare.PublicExtendedCareSignupView", (string)c["SignupCommand"],
                new { ExtendedCareParticipantID = participant, ExtendedCareSessionID = session, ExtendedCareSessionSignupConfigID = c["ExtendedCareSessionSignupConfigID"], Firstname = summary["Firstname"], Lastname = summary["Lastname"] }).Single()["ExtendedCareSessionTitle"]);
            // Sorting in descending order puts "NewSingle…" before "NewMulti…" ('S' comes after
            // 'M'), so the check does not depend on the order the summary listed them in.
            Assert.Equal(new[] { "NewSingleSignupForPortal Single Occurrence " + Stamp, "NewMultiSignupForPortal All Occurrences " + Stamp }, windows.OrderByDescending(w => w));
        }

        /// <summary>
        /// Financial > Past Invoices gives the paid invoice's status flags (its Status was empty), and View Invoice gives each
        /// invoice's PaidInFull, IsPastDue, IsOutstanding and IsCurrent (it gave none), on invoices the admin made for the guardian.
        /// </summary>
        [Fact]
        public void GuardiansPastInvoicesAndViewInvoiceShowEachInvoicesStatus()
        {
            var guardian = Add("PersonView", "PersonID", new { Firstname = "Rose", Lastname = "Dues " + Stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + Stamp, AccountingTitle = "Tuition" });
            // Every invoice is for 100 on the same item for the guardian. Only the due date
            // differs.
            Func<DateTime, string> invoice = due => Add("InvoiceView", "InvoiceID", new { PersonID = guardian, LineItemAccountingItemID = item, LineItemDescription = "Tuition", LineItemRate = 100, Amount = 100, DueDate = due.ToString("yyyy-MM-dd") });
            var past = invoice(DateTime.Today.AddMonths(-1));
            var now = invoice(DateTime.Today);
            var paid = invoice(DateTime.Today.AddMonths(-1));
            // One check for the full 100 pays the third invoice in full.
            Run("admin", "PaymentView", "SAVEFORINVOICE", new { InvoiceID = paid, PaymentType = "Check", Amount = 100, CheckNumber = "101", NameOnCheck = "Rose Dues" });

            // Each record: PaidInFull IsPastDue IsOutstanding IsCurrent ("-" where it lacks one).
            var user = UserFor(guardian);
            // Each record's flags are written in a fixed order, with "-" for any flag the record
            // lacks. For example, a paid record gives "True False False False".
            Func<Dictionary<string, object>, string> flags = r => string.Join(" ", new[] { "PaidInFull", "IsPastDue", "IsOutstanding", "IsCurrent" }.Select(f => r.ContainsKey(f) ? r[f] : "-"));
            // Past Invoices lists only the paid invoice, with only PaidInFull set.
            Assert.Equal(paid + " True False False False", Rows(user, "InvoiceView", "PortalArchiveGrid", new { }).Select(r => r["InvoiceID"] + " " + flags(r)).Single());
            // Past due a month ago gives IsPastDue, due today gives IsOutstanding, and paid gives
            // PaidInFull, in that order.
            Assert.Equal(new[] { "False True False False", "False False True False", "True False False False" }, new[] { past, now, paid }.Select(i => flags(Rows(user, "InvoiceView", "PortalView", new { InvoiceID = i }).Single())));
        }

        /// <summary>
        /// Pay Balance by card answers the billing stand-in's decline and logs it, with the client's settings read from the
        /// database as on the site (it answered "Cannot access a disposed object": the log row's date read the time zone inside the
        /// transaction the decline had aborted).
        /// </summary>
        [Fact]
        public void GuardiansDeclinedPayBalanceAnswersTheDeclineAndLogsIt()
        {
            var guardian = Add("PersonView", "PersonID", new { Firstname = "Gina", Lastname = "Declined " + Stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + Stamp, AccountingTitle = "Tuition" });
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = Stamp + ", Gina", FamilyNameCalculated = Stamp + " Family", FamilyGreetingPrimaryCalculated = "Gina", FamilyGreetingAllCalculated = "Gina" });
            // The invoice for 80 belongs to both the guardian and a family, and Pay Balance is
            // asked for that pair.
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = guardian, FamilyID = family, LineItemAccountingItemID = item, LineItemDescription = "Tuition", LineItemRate = 80, Amount = 80 });
            var user = UserFor(guardian);
            // PayBalance answers the payment record for the chosen invoices. Card details are
            // added to it before DoPayBalance.
            var record = Rows(user, "InvoiceView", "PayBalance", new { PayBalance = new[] { new { InvoiceID = invoice, FamilyID = family } } }).Single();
            record["PaymentOptions"] = new { OnlinePaymentType = "Credit Card", NameOnCard = "Gina Declined", CardNumber = "4111111111111111", CVV2 = "123", ExpiryMonth = 12, ExpiryYear = 2030, BillingPostalCode = "62704" };
            // With FromDatabase on, the client's settings are read from the database during the
            // payment. It is turned off in finally so other tests keep the default store.
            Galsanex.Tests.Platform.Settings.TestSettingStore.FromDatabase = true;
            // The decline comes back as a Message without a FailureMessage, or Run would fail the
            // test.
            try { Assert.Contains("\"Message\":\"This transaction has been declined.\"", Run(user, "InvoiceView", "DoPayBalance", record)); }
            finally { Galsanex.Tests.Platform.Settings.TestSettingStore.FromDatabase = false; }
            // A separate data context on the configured connection checks that the decline was
            // written to the system log under the guardian's user name.
            using (var ctx = new Galsanex.Platform.Application.Data.PlatformDataContext(System.Configuration.ConfigurationManager.ConnectionStrings["jalmevo.com"].ConnectionString))
                Assert.Contains(ctx.tw_SystemLogs.Where(l => l.Username == user).ToList(), l => l.Message.EndsWith("This transaction has been declined."));
        }
    }
}
