/*
 * Drives the public forms the way a visitor's browser does, then checks what the data objects
 * stored. Post wraps a view type and a command into the action JSON, runs it through
 * GalsanexFrameworkHandler as a visitor who is not signed in, and returns the answer with its
 * spaces removed. Saved runs setup saves inside a signed-in request and fails the test with the
 * validation messages if a save is refused. OfferedProgram chains such saves, and each later save
 * uses the IDs of the earlier ones. Both helpers set HttpContext.Current and clear it in a finally
 * block, so no request context outlives a call.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Xunit;

namespace Galsanex.Tests.Platform.Forms
{
    /// <summary>
    /// The public forms (forms/inquiry, forms/leadinquiry, forms/account/register/id, forms/donation) as their scripts post
    /// them: each view's actions through GalsanexFramework.ashx from a visitor not signed in, on the
    /// replacement for SQL Server that .ci/run starts. What a school makes in its admin screens first
    /// (a program, a relationship, a person's signup code) is made through the data objects.
    /// </summary>
    public class PublicFormsTests
    {
        /// <summary>
        /// Runs once before the class is first used. It gives the app domain an application path
        /// and a virtual root, which the three-argument SimpleWorkerRequest constructor and
        /// HttpRuntime read when no web host has set them.
        /// </summary>
        static PublicFormsTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>A visitor's request to the site at localhost, from 127.0.0.1 (the saves log the address; payments
        /// go to the AuthorizeNet sandbox, the stand-in, for a site at localhost).</summary>
        class VisitorRequest : System.Web.Hosting.SimpleWorkerRequest
        {
            /// <summary>
            /// The short base constructor takes the application path from the app domain data set
            /// in the static constructor.
            /// </summary>
            public VisitorRequest(string page, string query, TextWriter output) : base(page, query, output) { }
            /// <summary>
            /// Makes the request appear to be addressed to the local site rather than to the
            /// default machine name.
            /// </summary>
            public override string GetServerName() { return "localhost"; }
        }

        /// <summary>One action of a view, as the framework's scripts post it; the answer without spaces.</summary>
        static string Post(Type view, string command, string parameters)
        {
            // The assembly-qualified name lets the handler load the view type. The command is
            // pasted in without escaping, so it must not contain quotes.
            string action = "{\"View\":\"" + view.AssemblyQualifiedName + "\",\"Command\":\"" + command + "\"}";
            var output = new StringWriter();
            // Both the action and the parameters travel URL-encoded in the query string, under the
            // names action and parameters.
            var context = new HttpContext(new VisitorRequest("GalsanexFramework.ashx",
                "action=" + HttpUtility.UrlEncode(action) + "&parameters=" + HttpUtility.UrlEncode(parameters), output));
            // A GenericIdentity with an empty name is not authenticated, so the handler sees an
            // anonymous visitor.
            context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            // The code under the handler reads HttpContext.Current, not the context passed in, so
            // it is set here and cleared in the finally block.
            HttpContext.Current = context;
            // Flush pushes the buffered response into the StringWriter. Without it the answer read
            // below can be empty.
            try { new GalsanexFrameworkHandler().ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            // Removing every space, including those inside values, is why the expected messages in
            // the assertions are written without spaces.
            return output.ToString().Replace(" ", "");
        }

        /// <summary>A save made through the data objects as the administrator makes it in the admin screens
        /// (within a request of the signed-in admin), with its messages when it fails.</summary>
        static void Saved(Func<Galsanex.Common.Lib.Validation.ValidationResultCollection> save)
        {
            // The context is built from HttpRequest and HttpResponse directly, because these saves
            // need a current request but do not go through the handler.
            var context = new HttpContext(new HttpRequest("", "http://localhost/GalsanexFramework.ashx", ""), new HttpResponse(new StringWriter()));
            // A named identity with an authentication type is authenticated, so the saves run as
            // the admin user.
            context.User = new GenericPrincipal(new GenericIdentity("admin", "Forms"), new string[0]);
            HttpContext.Current = context;
            try
            {
                var result = save();
                // If the save is refused, the failure message joins each item as "PropertyCode:
                // Message" with "; " between items.
                Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().ConvertAll(r => r.PropertyCode + ": " + r.Message)));
            }
            finally { HttpContext.Current = null; }
        }

        /// <summary>A program that a year offers to leads, as a school sets up its admissions on its lead screens.</summary>
        static (Program, SuperTerm) OfferedProgram()
        {
            // The inquiry phase's submitted status, which a school makes on its lead workflow screens.
            if (LeadStatus.App.GetByCode("inquiry.submitted") == null)
            {
                // This block runs only when no status with that code exists yet, so repeated calls
                // against one database create the phase and the status once.
                var phase = LeadPhase.App.New();
                phase.Title = "Inquiry";
                phase.Code = "inquiry";
                phase.Order = 2;
                Saved(() => LeadPhase.App.Update(phase));
                var submitted = LeadStatus.App.New();
                submitted.Title = "Inquiry Submitted";
                submitted.Code = "inquiry.submitted";
                // The status points at the phase, so the phase is saved first.
                submitted.LeadPhaseID = phase.LeadPhaseID;
                // A fixed status type ID that the status is saved with.
                submitted.LeadStatusTypeID = new Guid("a5b0c1d2-0000-4000-8000-000000000301");
                submitted.Order = 1;
                Saved(() => LeadStatus.App.Update(submitted));
            }
            var program = Program.App.New();
            // A six-character hex suffix taken from a new GUID keeps program titles apart across
            // tests that share the database.
            program.Title = "Lower School " + Guid.NewGuid().ToString("N").Substring(0, 6);
            program.Abbreviation = "LS";
            Saved(() => Program.App.Update(program));
            var year = SuperTerm.App.New();
            // The year title includes the program title, so each call's year is distinct too.
            year.Title = "2027-2028 " + program.Title;
            year.Code = "Y";
            year.BeginDate = year.WorkBeginDate = "2027-08-15";
            year.EndDate = year.WorkEndDate = "2028-06-15";
            Saved(() => SuperTerm.App.Update(year));
            // The year's lead enrollment configuration, offering the program on a first-enrollments workflow.
            var workflow = LeadWorkflowConfiguration.App.New();
            workflow.Title = "Admissions " + program.Title;
            workflow.Active = true;
            Saved(() => LeadWorkflowConfiguration.App.Update(workflow));
            // The configuration is created for the year just saved, which therefore has to exist
            // before this point.
            var configuration = LeadEnrollmentConfiguration.App.NewWithSuperTermID(year.SuperTermID);
            configuration.Title = workflow.Title;
            configuration.BeginDate = "2027-01-01";
            configuration.ApplicationDueDate = "2027-03-01";
            // The chained assignment gives all three contract and insurance due dates the same
            // value.
            configuration.TuitionInsuranceDueDate = configuration.EnrollmentContractDueDate = configuration.ReenrollmentContractDueDate = "2027-04-01";
            configuration.ClassSizeIdeal = 15;
            configuration.ClassSizeMax = 20;
            configuration.Active = true;
            Saved(() => LeadEnrollmentConfiguration.App.Update(configuration));
            // This join row is what offers the program. It needs the IDs of the configuration, the
            // program and the workflow, so all three are saved before it.
            var offered = LeadEnrollmentConfigurationJoinProgram.App.New();
            offered.LeadEnrollmentConfigurationID = configuration.LeadEnrollmentConfigurationID;
            offered.ProgramID = program.ProgramID;
            offered.LeadWorkflowConfigurationID = workflow.LeadWorkflowConfigurationID;
            offered.Active = true;
            Saved(() => LeadEnrollmentConfigurationJoinProgram.App.Update(offered));
            // Callers put these IDs into the lead forms as ProgramID and SuperTermID.
            return (program, year);
        }

        [Fact]
        public void InquiryIsStoredAndOneWithoutTheParentsNameIsRefused()
        {
            var program = Program.App.New();
            program.Title = "Lower School " + Guid.NewGuid().ToString("N").Substring(0, 6);
            program.Abbreviation = "LS";
            Saved(() => Program.App.Update(program));
            // The relative type is assigned inside the lambda, so its ID can be read after Saved
            // returns.
            RelativeType parent = null;
            Saved(() =>
            {
                // Creates a relative type with the title and the two names passed in. It is made
                // public before the update that stores it.
                parent = RelativeType.App.Create("Parent", "Mother", "Father");
                parent.IsPublic = true;
                return RelativeType.App.Update(parent);
            });

            // The NEW command opens an empty form, and its answer carries a newly issued
            // InquiryID.
            string opened = Post(typeof(InquiryOnlineView), "NEW", "{}");
            // The marker "InquiryID":" is 13 characters long. The 36 characters after it are the
            // GUID in its hyphenated form.
            Guid inquiryID = Guid.Parse(opened.Substring(opened.IndexOf("\"InquiryID\":\"") + 13, 36));
            // The parent's first name is left as a {0} placeholder and filled with Replace.
            // string.Format would throw on the JSON's own braces.
            string form = "{\"InquiryTemplateID\":\"a5b0c1d2-0000-4000-8000-000000000101\",\"InquiryType\":\"Unknown\",\"InquiryID\":\"" + inquiryID +
                "\",\"InquiryFor\":\"" + program.ProgramID + "\",\"Firstname\":\"Ava\",\"Lastname\":\"Stone\",\"Gender\":\"F\",\"DateOfBirth\":\"2018-04-02\"," +
                "\"RelativeTypeID\":\"" + parent.RelativeTypeID + "\",\"PersonFirstname\":\"{0}\",\"PersonLastname\":\"Stone\",\"PersonGender\":\"F\"," +
                "\"EmailAddress\":\"maria.stone@example.org\",\"PhoneNumber\":\"555-0101\",\"CountryCode\":\"US\",\"Address1\":\"12 Oak Road\"," +
                "\"City\":\"Springfield\",\"Region\":\"IL\",\"PostalCode\":\"62701\",\"UseAddressForOther\":false,\"UsePhoneNumberForOther\":false}";

            string empty = Post(typeof(InquiryOnlineView), "SUBMIT", form.Replace("{0}", ""));
            Assert.Contains("\"PropertyCode\":\"PersonFirstname\",\"Message\":\"Pleaseprovidetheparent\\u0027sfirstname.\"", empty);
            // A refused submit stores no inquiry under the ID that was handed out.
            Assert.Null(Inquiry.App.Get(inquiryID));

            string saved = Post(typeof(InquiryOnlineView), "SUBMIT", form.Replace("{0}", "Maria"));
            // The whole answer is the assertion message, so a failure shows every validation item.
            Assert.True(saved.Contains("\"Validations\":{\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true}"), saved);
            var inquiry = Inquiry.App.Get(inquiryID);
            Assert.Equal("Ava", inquiry.Firstname);
            Assert.Equal(program.ProgramID, inquiry.InquiryFor);
        }

        /// <summary>A person on file whose first inquiry stored their address and phone sends them unchanged in a
        /// second one and gives them to the second person too.</summary>
        [Fact]
        public void InquiryGivesTheSecondPersonTheFirstsOnFileAddressAndPhone()
        {
            // Next(1000, 9999) gives a number from 1000 to 9998. It goes into the surname, phone
            // and street, so the person's contact details are new to the database.
            string n = new Random().Next(1000, 9999).ToString();
            var person = Person.App.New();
            person.Firstname = "Nora";
            person.Lastname = "Quill" + n;
            Saved(() => Person.App.Update(person));
            var program = Program.App.New();
            program.Title = "Lower School " + n;
            program.Abbreviation = "LS";
            Saved(() => Program.App.Update(program));
            RelativeType parent = null;
            Saved(() =>
            {
                parent = RelativeType.App.Create("Parent", "Mother", "Father");
                parent.IsPublic = true;
                return RelativeType.App.Update(parent);
            });
            // The JSON is left unclosed, so each submit can append its own fields before the
            // closing brace. PersonID ties the inquiry to the person made above.
            string form = "{\"InquiryTemplateID\":\"a5b0c1d2-0000-4000-8000-000000000101\",\"InquiryType\":\"Unknown\",\"InquiryID\":\"{0}\",\"InquiryFor\":\"" + program.ProgramID + "\",\"Firstname\":\"Ava\",\"Lastname\":\"Quill" + n +
                "\",\"RelativeTypeID\":\"" + parent.RelativeTypeID + "\",\"OtherRelativeTypeID\":\"" + parent.RelativeTypeID + "\",\"PersonID\":\"" + person.PersonID + "\",\"PersonFirstname\":\"Nora\",\"PersonLastname\":\"Quill" + n + "\",\"PhoneNumber\":\"555-" + n + "\",\"CountryCode\":\"US\",\"Address1\":\"" + n +
                " Birch Lane\",\"City\":\"Springfield\",\"Region\":\"IL\",\"PostalCode\":\"62701\"";
            // The first submit uses a fresh InquiryID and stores the address and phone for the
            // person.
            string first = Post(typeof(InquiryOnlineView), "SUBMIT", form.Replace("{0}", Guid.NewGuid().ToString()) + "}");
            Assert.True(first.Contains("\"Validations\":{\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true}"), first);
            // Single also asserts that the first inquiry attached exactly one address; it throws
            // if there are none or several.
            var address = AddressJoin.App.GetByParentID(person.PersonID).PagedData.Single().AddressID;
            var phone = PhoneNumberJoin.App.GetByParentID(person.PersonID).PagedData.Single().PhoneNumberID;

            Guid inquiryID = Guid.NewGuid();
            // The second submit sends the on-file address and phone IDs back with the other
            // person's name. The two Use...ForOther flags ask for them to be given to that person
            // as well.
            string saved = Post(typeof(InquiryOnlineView), "SUBMIT", form.Replace("{0}", inquiryID.ToString()) + ",\"AddressID\":\"" + address + "\",\"PhoneNumberID\":\"" + phone +
                "\",\"OtherPersonFirstname\":\"Owen\",\"OtherPersonLastname\":\"Quill" + n + "\",\"UseAddressForOther\":true,\"UsePhoneNumberForOther\":true}");
            Assert.True(saved.Contains("\"Validations\":{\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true}"), saved);
            // The other person is the one inquiry participant whose PersonID differs from the
            // first person's, and there must be exactly one such participant.
            var other = InquiryJoin.App.GetByInquiryID(inquiryID).PagedData.Single(x => x.PersonID != person.PersonID).PersonID;
            // The second person's addresses must be exactly the first's address ID, which shows
            // the stored record is linked rather than a new one made.
            Assert.Equal(new[] { address }, AddressJoin.App.GetByParentID(other).PagedData.Select(x => x.AddressID));
            Assert.Equal(new[] { phone }, PhoneNumberJoin.App.GetByParentID(other).PagedData.Select(x => x.PhoneNumberID));
        }

        [Fact]
        public void LeadInquiryIsStoredAndOneWithoutTheStudentsNameIsRefused()
        {
            // A lead inquiry needs a program that a year offers, which OfferedProgram sets up.
            var (program, year) = OfferedProgram();
            RelativeType parent = null;
            Saved(() =>
            {
                parent = RelativeType.App.Create("Parent", "Mother", "Father");
                parent.IsPublic = true;
                return RelativeType.App.Update(parent);
            });

            string opened = Post(typeof(PublicLeadInquiryView), "NEW", "{}");
            // The marker "LeadID":" is 10 characters long, followed by the 36-character GUID.
            Guid leadID = Guid.Parse(opened.Substring(opened.IndexOf("\"LeadID\":\"") + 10, 36));
            string n = new Random().Next(1000, 9999).ToString();
            string form = "{\"QueryStringDictionary\":{},\"LeadID\":\"" + leadID + "\",\"SuperTermID\":\"" + year.SuperTermID + "\",\"ProgramID\":\"" + program.ProgramID + "\",\"Firstname\":\"{0}\",\"Lastname\":\"Lee" + n + "\",\"Gender\":\"F\"," +
                "\"RelativeTypeID\":\"" + parent.RelativeTypeID + "\",\"PersonFirstname\":\"Mina\",\"PersonLastname\":\"Lee" + n + "\",\"PersonGender\":\"F\"," +
                "\"EmailAddress\":\"mina.lee" + n + "@example.org\",\"PhoneNumber\":\"555-" + n + "\",\"CountryCode\":\"US\",\"Address1\":\"" + n + " Elm St\"," +
                "\"City\":\"Springfield\",\"Region\":\"IL\",\"PostalCode\":\"62701\"}";

            // With the student's first name empty, the refusal is attached to Firstname and no
            // lead is stored.
            string empty = Post(typeof(PublicLeadInquiryView), "SUBMIT", form.Replace("{0}", ""));
            Assert.Contains("\"PropertyCode\":\"Firstname\",\"Message\":\"Pleaseprovidethestudent\\u0027sfirstname.\"", empty);
            Assert.Null(Lead.App.Get(leadID));

            string saved = Post(typeof(PublicLeadInquiryView), "SUBMIT", form.Replace("{0}", "Ivy"));
            Assert.True(saved.Contains("\"Validations\":{\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true}"), saved);
            // The lead keeps the program that was posted.
            Assert.Equal(program.ProgramID, Lead.App.Get(leadID).ProgramID);
            // The inquiry record is stored alongside the lead under the same LeadID.
            Assert.Equal(leadID, LeadInquiry.App.GetSingleForLead(leadID).LeadID);
        }

        [Fact]
        public void SelfApplicantLeadIsKeptWithTheApplicantAsItsOwnContact()
        {
            var (program, year) = OfferedProgram();
            // SELFAPPLICANT opens the variant of the form where the applicant is their own
            // contact, and issues a LeadID as NEW does.
            string opened = Post(typeof(PublicLeadInquiryView), "SELFAPPLICANT", "{}");
            Guid leadID = Guid.Parse(opened.Substring(opened.IndexOf("\"LeadID\":\"") + 10, 36));
            // No RelativeTypeID or parent fields are posted; the applicant's own name and email
            // are the whole contact.
            string saved = Post(typeof(PublicLeadInquiryView), "SUBMITSELFAPPLICANT", "{\"QueryStringDictionary\":{},\"LeadID\":\"" + leadID + "\",\"SuperTermID\":\"" + year.SuperTermID +
                "\",\"ProgramID\":\"" + program.ProgramID + "\",\"Firstname\":\"Rosa\",\"Lastname\":\"Lind\",\"Gender\":\"F\",\"EmailAddress\":\"rosa.lind@example.org\",\"CountryCode\":\"US\"}");
            Assert.True(saved.Contains("\"Validations\":{\"ExceptionsWarningsAndFatals\":[],\"WasSuccessful\":true}"), saved);
            Assert.True(Lead.App.Get(leadID).IsSelfApplicant);
            // The lead has exactly one person link, and its relative type is titled Self.
            Assert.Equal("Self", RelativeType.App.Get(LeadJoinPerson.App.GetByLeadID(leadID, null).Single().RelativeTypeID).Title);
        }

        [Fact]
        public void HeardAboutListIsGivenToAVisitor()
        {
            var heard = HeardAbout.App.New();
            heard.Title = "Radio " + Guid.NewGuid().ToString("N").Substring(0, 6);
            heard.IsPublic = true;
            Saved(() => HeardAbout.App.Update(heard));
            var output = new StringWriter();
            // A pick list is asked for under the picklist query key instead of action, naming the
            // list type and passing empty parameters.
            var context = new HttpContext(new VisitorRequest("GalsanexFramework.ashx", "picklist=" + HttpUtility.UrlEncode("{\"Type\":\"" + typeof(PublicHeardAboutPickList).AssemblyQualifiedName + "\",\"Parameters\":{}}"), output));
            context.User = new GenericPrincipal(new GenericIdentity(""), new string[0]);
            HttpContext.Current = context;
            try { new GalsanexFrameworkHandler().ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            // The raw output is checked without removing spaces, because the title itself contains
            // one.
            Assert.Contains("{\"Text\":\"" + heard.Title + "\",\"Value\":\"" + heard.HeardAboutID + "\"", output.ToString());
        }

        [Fact]
        public void InquiryWithoutTheStudentsNameIsRefusedAndNothingElseIsSaid()
        {
            // SUBMIT is posted without a NEW first, with a fresh InquiryID and an empty student
            // first name.
            string refused = Post(typeof(InquiryOnlineView), "SUBMIT", "{\"InquiryTemplateID\":\"a5b0c1d2-0000-4000-8000-000000000101\",\"InquiryType\":\"Unknown\",\"InquiryID\":\"" + Guid.NewGuid() +
                "\",\"Firstname\":\"\",\"Lastname\":\"Moss\",\"PersonFirstname\":\"Ada\",\"PersonLastname\":\"Moss\",\"EmailAddress\":\"ada.moss@example.org\",\"CountryCode\":\"US\"}");
            // This refusal is the generic empty-value message on Firstname, not the
            // student-specific wording that the lead form uses.
            Assert.Contains("\"PropertyCode\":\"Firstname\",\"Message\":\"Cannotbeempty.\"", refused);
            // Nothing about a disposed object appears in the answer; the refusal is the only
            // problem reported.
            Assert.DoesNotContain("disposed", refused);
        }

        [Fact]
        public void AccountIsRegisteredWithItsSignupCodeAndNotWithoutAPasswordOrWithTwoDifferentOnes()
        {
            var person = Person.App.New();
            person.Firstname = "Robin";
            person.Lastname = "Vale";
            Saved(() => Person.App.Update(person));
            // The email address is attached to the person by ID and system class.
            Saved(() => EmailAddress.App.AddTo("robin.vale@example.org", person.PersonID, person.GetSystemClassId(), true));
            var code = PersonUserCode.App.NewWithPersonID(person.PersonID);
            code.UserCode = PersonUserCode.App.GenerateUserCode();
            // The code expires one month after the current UTC time, so it is valid while the test
            // runs.
            code.Expiration = DateTime.UtcNow.AddMonths(1);
            Saved(() => PersonUserCode.App.Update(code));
            string username = "rvale" + Guid.NewGuid().ToString("N").Substring(0, 6);

            // Opening the form with the code's ID shows the signup section.
            string opened = Post(typeof(UserSignupFormView), "PUBLICWITHID", "{\"id\":\"" + code.PersonUserCodeID + "\"}");
            Assert.Contains("\"ShowSignup\":true", opened);

            // Both password fields share the {0} placeholder, so one Replace fills them with the
            // same value.
            string form = "{\"PersonUserCodeID\":\"" + code.PersonUserCodeID + "\",\"Username\":\"" + username + "\",\"Password\":\"{0}\",\"Password2\":\"{0}\"}";
            string empty = Post(typeof(UserSignupFormView), "SUBMITWITHID", form.Replace("{0}", ""));
            Assert.Contains("\"PropertyCode\":\"Password\",\"Message\":\"Passwordisrequired.\"", empty);
            // A refused signup creates no user under that username.
            Assert.Equal(0, User.App.GetByUserName(username).PagedData.Count);
            // Two different passwords: an error on Password (level 3, Exception), not a question the page asks (5).
            string mismatched = Post(typeof(UserSignupFormView), "SUBMITWITHID", form.Replace("\"Password2\":\"{0}\"", "\"Password2\":\"Quiet-Meadow-8532\"").Replace("{0}", "Quiet-Meadow-8531"));
            Assert.True(mismatched.Contains("\"PropertyCode\":\"Password\",\"Message\":\"Thepasswordsentereddonotmatch!\",\"ReturnAnyConfirmationResult\":false,\"ResultWarningLevel\":\"3\""), mismatched);
            Assert.Equal(0, User.App.GetByUserName(username).PagedData.Count);

            string saved = Post(typeof(UserSignupFormView), "SUBMITWITHID", form.Replace("{0}", "Quiet-Meadow-8531"));
            Assert.Contains("\"WasSuccessful\":true", saved);
            // The new user belongs to the person who owns the signup code.
            Assert.Equal(person.PersonID, User.App.GetByUserName(username).PagedData[0].PersonID);
        }

        [Fact]
        public void DonationByCardIsDeclinedAndNothingIsKeptAsPaid()
        {
            // MAIN opens the donation form, and its answer carries a new DonationID after the
            // 14-character marker "DonationID":".
            string opened = Post(typeof(PublicDonationFormView), "MAIN", "{}");
            Guid donationID = Guid.Parse(opened.Substring(opened.IndexOf("\"DonationID\":\"") + 14, 36));
            // A donor the installation hasn't seen yet (a known phone number or name is matched as similar).
            string n = new Random().Next(1000, 9999).ToString();
            // A one-time gift paid now by credit card through AuthorizeNet, with billing details
            // nested under PaymentOptions.
            string gift = "{\"QueryStringDictionary\":{},\"DonationID\":\"" + donationID + "\",\"GiveOption\":\"Once\",\"GiveOncePaymentScheduleChoice\":\"PayNow\"," +
                "\"Amount\":25,\"OneTimeAmount\":25,\"DonorFirstName\":\"Dara\",\"DonorLastName\":\"Giver" + n + "\",\"GivingName\":\"Dara Giver" + n + "\",\"EmailAddressText\":\"dara.giver" + n + "@example.org\"," +
                "\"PhoneNumberText\":\"555-" + n + "\",\"CountryCode\":\"US\",\"AddressLine1\":\"" + n + " Main St\",\"City\":\"Springfield\",\"Region\":\"IL\",\"PostalCode\":\"62701\"," +
                "\"PaymentOptions\":{\"PaymentMode\":\"AuthorizeNet\",\"OnlinePaymentType\":\"Credit Card\",\"CardNumber\":\"4111111111111111\",\"NameOnCard\":\"Dara Giver" + n + "\"," +
                "\"CVV2\":\"123\",\"ExpiryMonth\":12,\"ExpiryYear\":2030,\"BillingCountryCode\":\"US\",\"BillingAddressLine1\":\"1 Main St\",\"BillingCity\":\"Springfield\"," +
                "\"BillingRegion\":\"IL\",\"BillingPostalCode\":\"62701\"}}";

            string declined = Post(typeof(PublicDonationFormView), "SUBMITDONATION", gift);
            // The decline is reported as a validation error on CardNumber.
            Assert.True(declined.Contains("\"PropertyCode\":\"CardNumber\",\"Message\":\"Thistransactionhasbeendeclined.\""), declined);
            // A declined card leaves no donation record under the issued ID.
            Assert.Null(Donation.App.Get(donationID));
        }

        [Fact]
        public void PublicPageStaysWhereItIsWhileTheClientDomainIsNotSet()
        {
            // What the client settings screen's SAVE stores when no client domain is given.
            Galsanex.Tests.Platform.Settings.TestSettingStore.Stored = new System.Collections.Generic.Dictionary<string, string> { { "CLIENT/jalmevo.client.domain", "client_domain_not_set" } };
            try
            {
                var response = new HttpResponse(new StringWriter());
                // The request is for a public page on localhost, so any redirect would show up on
                // the response.
                Galsanex.Common.Lib.ClientSettings.TryRedirect(new HttpRequest("", "http://localhost/forms/account/register/", ""), response);
                // No redirect location and status 200 mean the page is served where it is.
                Assert.Null(response.RedirectLocation);
                Assert.Equal(200, response.StatusCode);
            }
            finally
            {
                // Resetting the store in finally keeps this setting from leaking into other tests.
                Galsanex.Tests.Platform.Settings.TestSettingStore.Stored = null;
            }
        }
    }
}
