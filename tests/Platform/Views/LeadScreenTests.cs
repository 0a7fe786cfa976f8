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
    /// A lead added as the admin screens' scripts do it, on a new installation: a program, an
    /// academic year and its term, a workflow configuration saved on the first-enrollments screen
    /// (with a phase and its opening status), the year's lead enrollment configuration offering
    /// the program on that workflow, then the lead, saved and read back; each an action request
    /// to the handler that Galsanex.Platform.Web's web.config registers for GalsanexFramework.ashx, signed in as
    /// the administrator, on the replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class LeadScreenTests
    {
        static LeadScreenTests()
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

        static Dictionary<string, object> Action(string view, string command, object parameters, object modifiers = null)
        {
            var json = new JavaScriptSerializer();
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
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

        /// <summary>A view's configuration as the handler gives it to the client (view=).</summary>
        static string ViewConfiguration(string view)
        {
            return Send("view=" + HttpUtility.UrlEncode(new JavaScriptSerializer().Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application" })));
        }

        /// <summary>A pick list's items as the handler gives them to the client (picklist=).</summary>
        static List<Dictionary<string, object>> Picklist(string type, object parameters)
        {
            return Rows(new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Send("picklist=" + HttpUtility.UrlEncode(new JavaScriptSerializer().Serialize(new { Type = type, Parameters = parameters })))));
        }

        static string Send(string query)
        {
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            return output.ToString();
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static bool Saved(Dictionary<string, object> result)
        {
            return (bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"];
        }

        /// <summary>A new record of the view, filled and saved as new; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            var record = Rows(Action(view, "NEW", new { })).First();
            var json = new JavaScriptSerializer();
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, "SAVENEWANDCLOSE", record);
            Assert.True(Saved(result), json.Serialize(result));
            return (string)record[key];
        }

        /// <summary>A lead added on a new program, year and workflow configuration (one phase, one status), with a second guardian row and the program's contract form when given; its key.</summary>
        static string AddLead(string stamp, out string program, object secondary = null, string contractForm = null)
        {
            program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var periodType = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + stamp, Abbreviation = "S" });
            Add("TermView", "TermID", new
            {
                Title = "Fall " + stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = periodType, AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });

            // The workflow configuration, saved on the first-enrollments screen, is listed there
            // (not on the reenrollments screen), with its opening phase and status.
            var workflow = Add("LeadWorkflowConfigurationForEnrollmentsView", "LeadWorkflowConfigurationID", new { Title = "Admissions " + stamp });
            Assert.Contains(Rows(Action("LeadWorkflowConfigurationForEnrollmentsView", "GRID", new { })), x => (string)x["LeadWorkflowConfigurationID"] == workflow);
            Assert.DoesNotContain(Rows(Action("LeadWorkflowConfigurationForReenrollmentsView", "GRID", new { })), x => (string)x["LeadWorkflowConfigurationID"] == workflow);
            var phase = Add("LeadPhaseView", "LeadPhaseID", new { Title = "Initial Contact " + stamp, Code = "initial.contact", Order = 1 });
            Add("LeadStatusView", "LeadStatusID", new { Title = "New Contact " + stamp, Code = "initialcontact", LeadPhaseID = phase, LeadStatusTypeID = "a5b0c1d2-0000-4000-8000-000000000301", Order = 1 });
            Add("LeadWorkflowConfigurationJoinLeadPhaseView", "LeadWorkflowConfigurationJoinLeadPhaseID", new { LeadWorkflowConfigurationID = workflow, LeadPhaseID = phase });
            var configuration = Add("LeadEnrollmentConfigurationView", "LeadEnrollmentConfigurationID", new
            {
                Title = "Admissions " + stamp, SuperTermID = year, BeginDate = "2026-01-01", ApplicationDueDate = "2026-03-01", TuitionInsuranceDueDate = "2026-04-01",
                EnrollmentContractDueDate = "2026-04-01", ReenrollmentContractDueDate = "2026-04-01", ClassSizeIdeal = 15, ClassSizeMax = 20
            });
            Add("LeadEnrollmentConfigJoinProgramForEnrollmentsView", "LeadEnrollmentConfigurationJoinProgramID", new { LeadEnrollmentConfigurationID = configuration, ProgramID = program, LeadWorkflowConfigurationID = workflow, ContractMultiPartFormID = contractForm });

            // The administrator (the first rows' person) is the lead's mother, so the portal's Admissions tab lists it by its name.
            var mother = new { PersonChoice = "Existing", ExistingPersonID = "a5b0c1d2-0000-4000-8000-000000000003", QuickRelativeTypeID = "a5b0c1d2-0000-4000-8000-000000000401" };
            return Add("LeadView", "LeadID", new { Firstname = "Ada", Lastname = "Byron " + stamp, SuperTermID = year, ProgramID = program, RelatedPersons = secondary == null ? new object[] { mother } : new[] { mother, secondary } });
        }

        /// <summary>
        /// Quick Add Lead with the Secondary Parent/Guardian left empty (the row as the form sends it) saves, with the mother
        /// its one related person (the empty row was saved as a person with no name: "Please provide a full name").
        /// </summary>
        [Fact]
        public void QuickAddLeadSavesWithTheSecondaryGuardianLeftEmpty()
        {
            string program;
            var lead = AddLead(DateTime.Now.Ticks.ToString(), out program, new { PersonChoice = "New", Gender = "M", Firstname = "", Lastname = "", ExistingPersonID = (string)null, QuickRelativeTypeID = (string)null, AddressChoice = "New", Address1 = "", UsePrimary = false });
            Assert.Equal("a5b0c1d2-0000-4000-8000-000000000003", (string)Rows(Action("LeadJoinPersonView+NiceView", "GRID", new { LeadID = lead })).Single()["PersonID"], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Quick Add Inquiry with the Secondary Parent/Guardian left empty (the row as the form sends it) saves, with the mother
        /// its one related person (the empty row was saved as a person with no name: "Please provide a full name").
        /// </summary>
        [Fact]
        public void QuickAddInquirySavesWithTheSecondaryGuardianLeftEmpty()
        {
            var json = new JavaScriptSerializer();
            var inquiry = Rows(Action("InquiryView", "QUICKADD", new { })).First();
            var mother = new { PersonChoice = "Existing", ExistingPersonID = "a5b0c1d2-0000-4000-8000-000000000003", QuickRelativeTypeID = "a5b0c1d2-0000-4000-8000-000000000401" };
            var secondary = new { PersonChoice = "New", Gender = "M", Firstname = "", Lastname = "", ExistingPersonID = (string)null, QuickRelativeTypeID = (string)null, AddressChoice = "New", Address1 = "", UsePrimary = false };
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(new
            {
                InquiryTemplateID = "a5b0c1d2-0000-4000-8000-000000000101", InquiryFor = Add("ProgramView", "ProgramID", new { Title = "Program " + DateTime.Now.Ticks, Abbreviation = "P" }),
                DateOfInquiry = DateTime.Today.ToString("s"), Firstname = "Ava", Lastname = "Stone", InquiryType = "Phone", InquiryMethod = "Walk-in", MetaData = new { }, RelatedPersons = new object[] { mother, secondary }
            })))
                inquiry[field.Key] = field.Value;
            var result = Action("InquiryView", "SAVEFROMTEMPLATEANDCLOSE", inquiry);
            Assert.True(Saved(result), json.Serialize(result));
            Assert.Equal("a5b0c1d2-0000-4000-8000-000000000003", (string)Rows(Action("InquiryJoinView", "FORINQUIRY", new { InquiryID = inquiry["InquiryID"] })).Single()["PersonID"], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Inquiries lists another inquiry of the same two parents once (Inquiry.App.cs: each shared parent counted it again).</summary>
        [Fact]
        public void InquiriesCountAnInquiryOfTheSameParentsOnce()
        {
            var json = new JavaScriptSerializer();
            var stamp = DateTime.Now.Ticks.ToString();
            var program = Add("ProgramView", "ProgramID", new { Title = "Program " + stamp, Abbreviation = "P" });
            var parents = new[] { "Ann", "Ben" }.Select(name => new { PersonChoice = "Existing", ExistingPersonID = Add("PersonView", "PersonID", new { Firstname = name, Lastname = "Stone " + stamp }), QuickRelativeTypeID = "a5b0c1d2-0000-4000-8000-000000000401" }).ToArray();
            var ids = new List<object>();
            foreach (var child in new[] { "Ava", "Eve" })
            {
                var inquiry = Rows(Action("InquiryView", "QUICKADD", new { })).First();
                foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(new
                {
                    InquiryTemplateID = "a5b0c1d2-0000-4000-8000-000000000101", InquiryFor = program, DateOfInquiry = DateTime.Today.ToString("s"),
                    Firstname = child, Lastname = "Stone " + stamp, InquiryType = "Phone", InquiryMethod = "Walk-in", MetaData = new { }, RelatedPersons = parents
                })))
                    inquiry[field.Key] = field.Value;
                Assert.True(Saved(Action("InquiryView", "SAVEFROMTEMPLATEANDCLOSE", inquiry)));
                ids.Add(inquiry["InquiryID"]);
            }
            var row = Rows(Action("InquiryView", "GRID", new { }, new { Start = 0, Limit = 25, ColumnFilters = new[] { new { PropertyName = "InquiryID", Type = "guid", Value = ids[0] } } })).Single();
            Assert.Equal(1, row["RelatedInquiryCount"]);
        }

        /// <summary>A lead saved with no related persons in its changes (Lead.StartNew.cs: the null list's count threw).</summary>
        [Fact]
        public void ALeadAddedWithNoRelatedPersonsSaves()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var first = Rows(Action("LeadView", "EDIT", new { LeadID = AddLead(stamp, out program) })).Single();
            var lead = Add("LeadView", "LeadID", new { Firstname = "Bea", Lastname = "Byron " + stamp, SuperTermID = first["SuperTermID"], ProgramID = program });
            Assert.Equal("Bea", Rows(Action("LeadView", "EDIT", new { LeadID = lead })).Single()["Firstname"]);
        }

        [Fact]
        public void ALeadAddedOnAnEnrollmentWorkflowConfiguration()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var read = Rows(Action("LeadView", "EDIT", new { LeadID = lead })).Single();
            Assert.Equal("Byron " + stamp, read["Lastname"]);
            Assert.Equal(program, read["ProgramID"]);
            Assert.Equal("Byron " + stamp + ", Ada", Rows(Action("LeadView+NiceView", "FORLOGGEDINUNIFIED", new { })).Single(x => (string)x["LeadID"] == lead)["GridName"]);

            // Families > New for the lead: the first save makes the family without a word, a second finds it already made.
            var family = new { LeadID = lead, ResponsiblePersonID = Add("PersonView", "PersonID", new { Firstname = "Ann", Lastname = "Byron " + stamp }) };
            var made = Action("FamilyView", "SaveNewFromUIAndContinue", family);
            Assert.DoesNotContain("Already Existes", new JavaScriptSerializer().Serialize(made));
            // Save and Continue opens the family made, not the new form's unsaved key.
            Assert.Contains("FamilyID", new Galsanex.Platform.Application.Views.FamilyView().SaveNewFromUIAndContinue.ApplyParametersOnReturn);
            Assert.Equal("Byron " + stamp + ", Ann", Rows(Action("FamilyView", "EDIT", new { FamilyID = ((Dictionary<string, object>)((Dictionary<string, object>)made["Validations"])["Data"])["FamilyID"] })).Single()["AccountTitle"]);
            Assert.Contains("Already Existes", new JavaScriptSerializer().Serialize(Action("FamilyView", "SaveNewFromUI", family)));
        }

        /// <summary>
        /// Quick Add Lead's parent rows: a new parent's email, phone and address are hidden only for an
        /// existing person (their Blank data awareness was drawn as Show, so a new parent had no email).
        /// </summary>
        [Fact]
        public void QuickAddLeadAsksANewParentForEmail()
        {
            var layout = ViewConfiguration("LeadJoinPersonView+NiceView");
            Assert.Matches("\"DataAwareness\":{\"PropertyName\":\"PersonChoice\",\"Value\":\"Existing\",\"Type\":\"hide\"}[^{}]*\"PropertyName\":\"QuickEmail\"", layout);
        }

        /// <summary>Quick Add Lead, Existing Person: the Name list is the person pick list with search, which finds a person by name.</summary>
        [Fact]
        public void QuickAddLeadFindsAnExistingPersonByName()
        {
            var lastname = "Byron" + DateTime.Now.Ticks;
            var person = Add("PersonView", "PersonID", new { Firstname = "Ann", Lastname = lastname });
            dynamic layout = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(ViewConfiguration("LeadJoinPersonView+NiceView"));
            string list = layout["DataFields"]["ExistingPersonID"]["Attributes"]["PicklistField"]["PicklistName"];
            Assert.Contains(Picklist(list, new { Search = lastname }), x => string.Equals((string)x["Value"], person, StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void LeadsListsALeadsStatusAndChangeStatusMovesIt()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            Func<Dictionary<string, object>> row = () => Rows(Action("LeadView", "GRID", new { })).Single(x => (string)x["LeadID"] == lead);
            Assert.Equal("New Contact " + stamp, row()["CurrentStatusFull"]);
            // Change Status offers the workflow's statuses.
            Assert.NotEmpty((System.Collections.IEnumerable)Rows(Action("LeadView", "MANAGESTATUS", new { LeadID = lead })).Single()["LeadStatusChoices"]);

            var submitted = Galsanex.Platform.Application.LeadStatus.App.GetByCode("application.submitted").LeadStatusID;
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = submitted })));
            Assert.Equal("Application Submitted", row()["CurrentStatusFull"]);
            Assert.Equal("Application", Rows(Action("LeadView", "MANAGESTATUS", new { LeadID = lead })).Single()["LastStatusPhaseTitle"]);
        }

        /// <summary>
        /// Change Status's Set Status into a phase's completed status moves the lead on: the form then offers the next phase's
        /// statuses (the lead's last phase was never selected, so it was offered its first phase's again).
        /// </summary>
        [Fact]
        public void SetStatusCompletingAPhaseOffersTheNextPhasesStatuses()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var workflow = (string)Rows(Action("LeadWorkflowConfigurationForEnrollmentsView", "GRID", new { })).Single(x => (string)x["Title"] == "Admissions " + stamp)["LeadWorkflowConfigurationID"];
            foreach (var phase in new[] { "a5b0c1d2-0000-4000-8000-000000000501", "a5b0c1d2-0000-4000-8000-000000000502" })
                Add("LeadWorkflowConfigurationJoinLeadPhaseView", "LeadWorkflowConfigurationJoinLeadPhaseID", new { LeadWorkflowConfigurationID = workflow, LeadPhaseID = phase });

            // Initial Contact Completed.
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = "a5b0c1d2-0000-4000-8000-000000000621" })));
            Assert.Equal("Inquiry", Rows(Action("LeadView", "MANAGESTATUS", new { LeadID = lead })).Single()["ChoicePhaseTitle"]);
        }

        /// <summary>Set Status Inquiry Submitted gives the lead an inquiry that its Inquiry &amp; Application part shows (LeadInquiryID was never selected, so it read "does not have an inquiry yet").</summary>
        [Fact]
        public void SetStatusInquirySubmittedShowsTheLeadsInquiry()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var workflow = (string)Rows(Action("LeadWorkflowConfigurationForEnrollmentsView", "GRID", new { })).Single(x => (string)x["Title"] == "Admissions " + stamp)["LeadWorkflowConfigurationID"];
            Add("LeadWorkflowConfigurationJoinLeadPhaseView", "LeadWorkflowConfigurationJoinLeadPhaseID", new { LeadWorkflowConfigurationID = workflow, LeadPhaseID = "a5b0c1d2-0000-4000-8000-000000000502" });
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = "a5b0c1d2-0000-4000-8000-000000000602" })));
            Assert.NotNull(Rows(Action("LeadView", "INFOSUMMARY", new { LeadID = lead })).Single()["LeadInquiryID"]);
        }

        /// <summary>Set Status Inquiry On Hold gives the lead an inquiry, as Inquiry Submitted does (LeadStatusHandler.cs: it reconciled the lead's application instead).</summary>
        [Fact]
        public void SetStatusInquiryOnHoldShowsTheLeadsInquiry()
        {
            string program;
            var lead = AddLead(DateTime.Now.Ticks.ToString(), out program);
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = "a5b0c1d2-0000-4000-8000-000000000623" })));
            Assert.NotNull(Rows(Action("LeadView", "INFOSUMMARY", new { LeadID = lead })).Single()["LeadInquiryID"]);
        }

        /// <summary>A contract line item template saved with an accounting item of another type is refused and keeps its accounting item (LeadContractLineItemTemplate.cs: the refusal was reported, but the change was saved).</summary>
        [Fact]
        public void ContractLineItemTemplateRefusesAnAccountingItemOfAnotherType()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var fee = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Books " + stamp, AccountingTitle = "Books" });
            var tuition = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var template = Add("LeadContractLineItemTemplateView", "LeadContractLineItemTemplateID", new { Title = "Books " + stamp, LineItemType = "tuition.fee", AccountingItemID = fee, DollarAmount = 100m });
            var record = Rows(Action("LeadContractLineItemTemplateView", "EDIT", new { LeadContractLineItemTemplateID = template })).Single();
            record["AccountingItemID"] = tuition;
            Assert.False(Saved(Action("LeadContractLineItemTemplateView", "SAVE", record)));
            Assert.Equal(fee, (string)Rows(Action("LeadContractLineItemTemplateView", "EDIT", new { LeadContractLineItemTemplateID = template })).Single()["AccountingItemID"], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Bulk add contract line items on a configuration's reenrollment programs offers those programs (it offered the enrollment ones, whose items were then skipped).</summary>
        [Fact]
        public void BulkAddForReenrollmentsOffersTheReenrollmentPrograms()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            var configuration = Add("LeadEnrollmentConfigurationView", "LeadEnrollmentConfigurationID", new
            {
                Title = "Admissions " + stamp, SuperTermID = year, BeginDate = "2026-01-01", ApplicationDueDate = "2026-03-01", TuitionInsuranceDueDate = "2026-04-01",
                EnrollmentContractDueDate = "2026-04-01", ReenrollmentContractDueDate = "2026-04-01", ClassSizeIdeal = 15, ClassSizeMax = 20
            });
            foreach (var kind in new[] { "Enrollments", "Reenrollments" })
                Add("LeadEnrollmentConfigJoinProgramFor" + kind + "View", "LeadEnrollmentConfigurationJoinProgramID", new
                {
                    LeadEnrollmentConfigurationID = configuration,
                    ProgramID = Add("ProgramView", "ProgramID", new { Title = kind + " " + stamp, Abbreviation = "P" }),
                    LeadWorkflowConfigurationID = Add("LeadWorkflowConfigurationFor" + kind + "View", "LeadWorkflowConfigurationID", new { Title = kind + " " + stamp })
                });
            var programs = (System.Collections.IEnumerable)Rows(Action("LeadContractLineItemView", "BULKADDTOCONFIGFORREENROLLMENTS", new { LeadEnrollmentConfigurationID = configuration })).Single()["Programs"];
            Assert.Equal(new[] { "Reenrollments " + stamp }, programs.Cast<Dictionary<string, object>>().Select(x => (string)x["Title"]).ToArray());
        }

        /// <summary>Create Contract's Save and Continue gives the lead a contract that its Leads row carries, for the K column, released to parents as it was made, and then opens it (LeadContractID and LeadContractReleasedToParents were never selected; the action closed).</summary>
        [Fact]
        public void CreateContractSaveAndContinueGivesTheLeadsRowItsContract()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var made = Action("LeadContractView", "CREATEANDCONTINUE", new { LeadID = lead, SingleOrSplitChoice = "Single" });
            Assert.True(Saved(made), new JavaScriptSerializer().Serialize(made));
            var row = Rows(Action("LeadView", "GRID", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "ALL", "Byron " + stamp } } })).Single();
            Assert.Equal(((Dictionary<string, object>)((Dictionary<string, object>)made["Validations"])["Data"])["LeadContractID"], row["LeadContractID"]);
            Assert.Equal(true, row["LeadContractReleasedToParents"]);
            Assert.False(new Galsanex.Platform.Application.Views.LeadContractView().CreateAndContinue.Close);
        }

        /// <summary>Create Contract names the lead, its default due date and its related people to tick, and the one ticked must sign the contract (the state answered them as Signatory, DueDate and NeedsSigned, which its form does not read).</summary>
        [Fact]
        public void CreateContractListsTheLeadsRelatedPeopleAndTheTickedOneMustSign()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var form = Add("LeadContractMultiPartFormView", "MultiPartFormID", new { Title = "Contract " + stamp, RequireSignature = true, SignaturesAllowed = "Any", PaymentsAllowed = "Check" });
            var lead = AddLead(stamp, out program, null, form);
            var create = Rows(Action("LeadContractView", "CREATE", new { LeadID = lead })).Single();
            Assert.Equal("Ada Byron " + stamp + " 2026-04-01", create["LeadTitle"] + " " + create["DefaultDueDate"]);
            var mother = ((System.Collections.IEnumerable)create["RelatedPersons"]).Cast<Dictionary<string, object>>().Single();
            Assert.StartsWith("Administrator, System (", (string)mother["FullNiceNameAndRelativeTypeTitle"]);
            Assert.True(Saved(Action("LeadContractView", "CREATEANDCONTINUE", new { LeadID = lead, SingleOrSplitChoice = "Single", SelectedRelatedPersonsFirstContract = "{\"" + mother["PersonID"] + "\":true}" })));
            var instance = Rows(Action("LeadView", "CONTRACTSUMMARY", new { LeadID = lead })).Single()["FirstMultiPartFormInstanceID"];
            Assert.Equal(mother["PersonID"], Rows(Action("MultiPartFormInstanceJoinPersonView", "FORLEADCONTRACT", new { MultiPartFormInstanceID = instance })).Single()["PersonID"]);
        }

        /// <summary>
        /// Split this Contract on a contract the mother claimed names the lead and offers the father, and Split and Back (60/40, the
        /// first guardian left empty as its picker of unassigned guardians sends it) keeps the mother on the first contract and gives the
        /// father the second (the state answered Signatory, NeedsSigned and ResponsiblePersonID; the split asked for the first guardian;
        /// a new database held no accounting item of the split's type, so the split threw).
        /// </summary>
        [Fact]
        public void SplitContractKeepsTheClaimedGuardianFirstAndGivesTheSecondToTheOther()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program, new { PersonChoice = "New", Gender = "M", Firstname = "Sam", Lastname = "Byron " + stamp, QuickRelativeTypeID = "a5b0c1d2-0000-4000-8000-000000000401", AddressChoice = "New", Address1 = "", UsePrimary = false });
            var made = Action("LeadContractView", "CREATEANDCONTINUE", new { LeadID = lead, SingleOrSplitChoice = "Single" });
            var contract = Rows(Action("LeadContractView", "EDIT", new { LeadContractID = ((Dictionary<string, object>)((Dictionary<string, object>)made["Validations"])["Data"])["LeadContractID"] })).Single();
            contract["ResponsiblePersonID"] = "a5b0c1d2-0000-4000-8000-000000000003";
            Assert.True(Saved(Action("LeadContractView", "SAVE", contract)));

            var split = Rows(Action("LeadContractView", "SPLIT", new { LeadID = lead })).Single();
            var father = ((System.Collections.IEnumerable)split["RelatedPersons"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal("Ada Byron " + stamp + ": Byron " + stamp + ", Sam (Father)", split["LeadTitle"] + ": " + father["FullNiceNameAndRelativeTypeTitle"]);
            Assert.Equal("a5b0c1d2-0000-4000-8000-000000000003", (string)split["FirstResponsiblePersonID"], StringComparer.OrdinalIgnoreCase);
            var result = Action("LeadContractView", "SPLITANDBACK", new { LeadID = lead, FirstResponsiblePersonID = "", FirstSplitAmount = 60, SecondSplitAmount = 40, SecondResponsiblePersonID = father["PersonID"] });
            Assert.True(Saved(result), new JavaScriptSerializer().Serialize(result));
            var contracts = Rows(Action("LeadContractView", "FORLEAD", new { LeadID = lead }));
            Assert.Equal(new[] { "Administrator, System", "Byron " + stamp + ", Sam" }, contracts.OrderBy(x => (string)x["LeadContractID"] != (string)contract["LeadContractID"]).Select(x => (string)x["ResponsiblePersonTitle"]));
        }

        /// <summary>Split this Contract's form hides the first guardian's picker and names her when the contract has one, and offers it when not (both rules acted on HasFirstResponsiblePerson false).</summary>
        [Fact]
        public void SplitFormNamesTheAssignedGuardianOrOffersThePicker()
        {
            var layout = ViewConfiguration("LeadContractView");
            Assert.Matches("\"DataAwareness\":{\"PropertyName\":\"HasFirstResponsiblePerson\",\"Value\":true,\"Type\":\"hide\"}[^{}]*\"PropertyName\":\"FirstResponsiblePersonID\"", layout);
            Assert.Matches("is already assigned to this contract[^{}]*\"DataAwareness\":{\"PropertyName\":\"HasFirstResponsiblePerson\",\"Value\":true,\"Type\":\"show\"}", layout);
        }

        /// <summary>Leads' By Status Type lists a lead by its latest status's type (LastStatusTypeID was never selected, so the filter failed).</summary>
        [Fact]
        public void LeadsByStatusTypeListsALeadInThatType()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var submitted = Galsanex.Platform.Application.LeadStatus.App.GetByCode("application.submitted");
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = submitted.LeadStatusID })));
            var type = submitted.LeadStatusTypeID.ToString();
            var found = Rows(Action("LeadView", "GRID", new { LastStatusTypeID = type }, new { Start = 0, Limit = 25, ColumnFilters = new[] { new { PropertyName = "LastStatusTypeID", Type = "guid", Value = type } } }));
            Assert.Contains(found, x => (string)x["LeadID"] == lead);
        }

        /// <summary>The dashboard's lead widget (LeadsWidgetsView command) for the lead's year.</summary>
        static Dictionary<string, object> Widget(string command, string lead)
        {
            return Rows(Action("LeadsWidgetsView", command, new { EnrollmentSuperTermID = Rows(Action("LeadView", "EDIT", new { LeadID = lead })).Single()["SuperTermID"], LeadType = "New Leads Only" })).Single();
        }

        /// <summary>The Enrollment Funnel counts a lead in Inquiry On Hold as On Hold and one waitlisted as Waitlisted (the first rows gave neither the type ID the widgets name).</summary>
        [Fact]
        public void EnrollmentFunnelCountsOnHoldAndWaitlistedLeads()
        {
            string program;
            var lead = AddLead(DateTime.Now.Ticks.ToString(), out program);
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = "a5b0c1d2-0000-4000-8000-000000000623" })));
            Assert.Equal(1, Widget("LEADENROLLMENTFUNNELDATA", lead)["LeadOnHoldCount"]);
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = "a5b0c1d2-0000-4000-8000-000000000609" })));
            Assert.Equal(1, Widget("LEADENROLLMENTFUNNELDATA", lead)["LeadWaitlistCount"]);
        }

        /// <summary>Leads On Hold lists a lead once when the current year and the widgets' year are one year (the two years' lists were joined, each lead twice).</summary>
        [Fact]
        public void LeadsOnHoldListsALeadOnceWhenBothYearsAreOne()
        {
            string program;
            var lead = AddLead(DateTime.Now.Ticks.ToString(), out program);
            Assert.True(Saved(Action("LeadView", "SETNEWSTATUS", new { PrimaryKeyID = lead, StatusChoiceID = "a5b0c1d2-0000-4000-8000-000000000623" })));
            var year = Guid.Parse((string)Rows(Action("LeadView", "EDIT", new { LeadID = lead })).Single()["SuperTermID"]);
            HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("", "", TextWriter.Null)) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            try
            {
                Galsanex.Platform.Application.ClientSettings.CurrentSuperTerm.SetValue(year);
                Galsanex.Platform.Application.ClientSettings.EnrollmentYearForLeadsWidgets.SetValue(year);
            }
            finally { HttpContext.Current = null; }
            Assert.Single(Rows(Action("LeadsWidgetsView", "ONHOLDLEADSGRID", new { })), x => (string)x["LeadID"] == lead);
        }

        /// <summary>Upcoming Student Enrollment Counts opens while no Current Academic Year is set (the widget failed).</summary>
        [Fact]
        public void EnrollmentCountsWidgetOpensWithNoCurrentAcademicYear()
        {
            HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("", "", TextWriter.Null)) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            var year = Galsanex.Platform.Application.ClientSettings.CurrentSuperTerm.GetValue();
            Galsanex.Platform.Application.ClientSettings.CurrentSuperTerm.SetValue(null);
            HttpContext.Current = null;
            try
            {
                Assert.Single(Rows(Action("LeadsWidgetsView", "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGET", new { })));
            }
            finally
            {
                HttpContext.Current = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("", "", TextWriter.Null)) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
                Galsanex.Platform.Application.ClientSettings.CurrentSuperTerm.SetValue(year);
                HttpContext.Current = null;
            }
        }

        /// <summary>The Enrollment Funnel lists the phases of the lead's workflow, a lead in its phase by id (every active phase was listed, another phase of the same title counting it too).</summary>
        [Fact]
        public void EnrollmentFunnelListsTheLeadsWorkflowsPhases()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            Add("LeadPhaseView", "LeadPhaseID", new { Title = "Initial Contact " + stamp, Code = "initial.contact", Order = 1 });
            var phase = ((System.Collections.IEnumerable)Widget("LEADENROLLMENTFUNNELDATA", lead)["LeadEnrollmentFunnelItems"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal(1, ((System.Collections.IEnumerable)phase["LeadStatusesInPhase"]).Cast<Dictionary<string, object>>().Single()["NumberOfLeadsInStatus"]);
        }

        /// <summary>Current Status Counts of Leads gives a slice to a lead's latest status (only terminal types were counted: "No data").</summary>
        [Fact]
        public void CurrentStatusCountsOfLeadsCountsALeadByItsLatestStatus()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var slice = ((System.Collections.IEnumerable)Widget("LEADSTERMINALSTATUSESPIECHART", lead)["PieChartData"]).Cast<Dictionary<string, object>>().Single();
            Assert.Equal("New Contact " + stamp, slice["Category"]);
        }

        /// <summary>Leads' Search finds a lead by its last name (a searchable field LINQ to SQL could not translate failed the search).</summary>
        [Fact]
        public void LeadsSearchFindsALeadByItsLastname()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var found = Rows(Action("LeadView", "GRID", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "ALL", "Byron " + stamp } } }));
            Assert.Equal(lead, (string)found.Single()["LeadID"]);
        }

        /// <summary>A request that posts a file (ImportFile, or the field named) as the client's multipart form does, its action and parameters in the query.</summary>
        internal class UploadRequest : System.Web.Hosting.SimpleWorkerRequest
        {
            readonly byte[] body;
            public UploadRequest(string query, TextWriter output, string fileName, byte[] file, string field = "ImportFile") : base("GalsanexFramework.ashx", query, output)
            {
                var head = System.Text.Encoding.UTF8.GetBytes("--B\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body = head.Concat(file).Concat(System.Text.Encoding.UTF8.GetBytes("\r\n--B--\r\n")).ToArray();
            }
            public override string GetHttpVerbName() { return "POST"; }
            public override string GetKnownRequestHeader(int index) { return index == HeaderContentType ? "multipart/form-data; boundary=B" : index == HeaderContentLength ? body.Length.ToString() : base.GetKnownRequestHeader(index); }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        }

        /// <summary>
        /// Leads Import's Load and Run (the one-step screen's upload) stores the file's leads and takes the log it made back
        /// (ApplyParametersOnReturn) for Final Results, which lists them as added (the leads were only previewed, and the
        /// results asked for the upload form's id, which no log had).
        /// </summary>
        [Fact]
        public void LeadsImportLoadAndRunStoresTheLeadsAndItsResultsListThem()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            AddLead(stamp, out program);
            var file = Galsanex.Common.Excel.Lib.SimpleExcelCreator.CreateFromPageOfStringArray("Leads", new[]
            {
                new[] { "SuperTermTitle", "ProgramTitle", "Firstname", "Lastname" },
                new[] { "Year " + stamp, "Program " + stamp, "Ida", "Import " + stamp }
            });
            Assert.Contains("\"ApplyParametersOnReturn\":[\"ImportLogID\"]", ViewConfiguration("LeadReconcileView").Replace(" ", ""));

            var json = new JavaScriptSerializer();
            var output = new StringWriter();
            var context = new HttpContext(new UploadRequest("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views.LeadReconcileView, Galsanex.Platform.Application", Command = "DOUPLOADANDRUN" }))
                + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(new { ImportLogID = Guid.NewGuid() })), output, "leads.xlsx", file)) { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            var answer = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.True(Saved(answer), output.ToString());
            var log = ((Dictionary<string, object>)((Dictionary<string, object>)answer["Validations"])["Data"])["ImportLogID"];

            var results = json.Serialize(Rows(Action("LeadReconcileView", "RESULTS", new { ImportLogID = log })));
            Assert.Contains("Lead Ida Import " + stamp + " added.", results);
        }

        /// <summary>
        /// Admitting a lead for a child already on file (the same name and birth date) whose mother,
        /// the lead's related person, is already the child's guardian keeps that one guardian link
        /// (a second one was added on each admission).
        /// </summary>
        [Fact]
        public void AdmittingALeadForAChildOnFileKeepsOneGuardianLink()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var year = Rows(Action("LeadView", "EDIT", new { LeadID = AddLead(stamp, out program) })).Single()["SuperTermID"];
            var mother = Add("PersonView", "PersonID", new { Firstname = "Anne", Lastname = "Byron " + stamp });
            var child = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Byron " + stamp, DateOfBirth = "2015-03-02" });
            // The mother added on the child's Related People as its guardian.
            Add("PersonJoinView", "PersonJoinID", new { PersonID = child, OtherPersonID = mother, RelativeTypeID = "a5b0c1d2-0000-4000-8000-000000000401", Guardianship = "Guardian", IsEmergency = true });
            var lead = Add("LeadView", "LeadID", new
            {
                Firstname = "Ada", Lastname = "Byron " + stamp, DateOfBirth = "2015-03-02", SuperTermID = year, ProgramID = program,
                RelatedPersons = new object[] { new { PersonChoice = "Existing", ExistingPersonID = mother, QuickRelativeTypeID = "a5b0c1d2-0000-4000-8000-000000000401" } }
            });

            var admission = Rows(Action("AdmissionView", "ADMITLEAD", new { LeadID = lead })).Single();
            admission["LeadID"] = lead;
            admission["LeadAdmittedTermID"] = admission["AdmittedTermID"];
            admission["ClassOfID"] = Add("ClassOfView", "ClassOfID", new { Title = "Class of " + stamp });
            Assert.True(Saved(Action("AdmissionView", "SAVENEWFORLEAD", admission)));
            Assert.NotNull(Galsanex.Platform.Application.Student.App.GetMostRecentForPerson(new Guid(child)));
            Assert.Single(Galsanex.Platform.Application.PersonJoin.App.GetByPersonID(new Guid(mother), null).Where(j => j.OtherPersonID == new Guid(child)));
        }

        /// <summary>
        /// Admitting only a lead (no enrollment) into a term and program of the caller's choice, with no graduating class
        /// given, admits it there (the lead's own term and program replaced the chosen ones).
        /// </summary>
        [Fact]
        public void AdmittingOnlyALeadWithNoClassKeepsTheChosenTermAndProgram()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            string program;
            var lead = AddLead(stamp, out program);
            var year = Rows(Action("LeadView", "EDIT", new { LeadID = lead })).Single()["SuperTermID"];
            var chosenProgram = Add("ProgramView", "ProgramID", new { Title = "Program B " + stamp, Abbreviation = "B" });
            var periodType = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester B " + stamp, Abbreviation = "S" });
            var chosenTerm = Add("TermView", "TermID", new
            {
                Title = "Spring " + stamp, Code = "S", SuperTermID = year, BeginDate = "2027-01-10", EndDate = "2027-06-10",
                AssessmentPeriod = new { AssessmentPeriodID = Guid.NewGuid(), AssessmentPeriodTypeID = periodType, AssessmentDueDate = "2027-06-10T00:00:00" },
                Program = new { ProgramID = chosenProgram }
            });

            Galsanex.Tests.Platform.Reporting.HeldQueryTests.AsAdministrator(() => Assert.True(Galsanex.Platform.Application.Admission.App.AdmitOnlyLeadWithUpdateForUI(
                new Guid(lead), "Admit Now", "", new Guid(chosenTerm), new Guid(chosenProgram), null).WasSuccessful));
            var admission = Galsanex.Platform.Application.Admission.App.GetByAdmittedTermID(new Guid(chosenTerm)).PagedData.Single();
            Assert.Equal(new Guid(chosenProgram), admission.AdmittedProgramID);
        }
    }
}
