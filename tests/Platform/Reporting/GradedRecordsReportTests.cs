/*
 * End-to-end tests that create records by sending the admin screens' framework actions to the
 * handler type registered in the web project's config. They then print reports to PDF through the
 * viewer's setup helper and search the decoded text. Add asks a view for a NEW record, overlays
 * the given fields, saves it with SAVENEWANDCLOSE and returns its key. Some steps call data
 * objects directly under a worker-request context instead. Stamp suffixes titles so each run's
 * records and printed strings are its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.DonationReports.DonationPayment;
using Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester;
using Galsanex.Platform.Application.Reporting.ReportNew.Transcripts;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>
    /// The reports the admin prints for records made through the admin screens' requests (a graded
    /// course of an enrolled student, an invoice with a payment, a donation), run as
    /// /admin/reports/viewer runs them, on the replacement for SQL Server.
    /// </summary>
    public class GradedRecordsReportTests
    {
        /// <summary>
        /// These app-domain keys are where the ASP.NET runtime looks for the physical and virtual
        /// application root, so requests can be built outside a web host.
        /// </summary>
        static GradedRecordsReportTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// One serializer serves every helper for both requests and replies. JSON objects come back
        /// as string-keyed dictionaries.
        /// </summary>
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
        /// <summary>
        /// Taken from the clock once when the class loads, so every test in a run shares the same
        /// suffix.
        /// </summary>
        static readonly string Stamp = DateTime.Now.Ticks.ToString();

        /// <summary>Runs code as the administrator, with a request of its own.</summary>
        static T AsAdmin<T>(HttpContext context, Func<T> action)
        {
            // The user is set on the given context, which becomes current only for the call. The
            // finally clears it even when the action or an assertion inside it throws.
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            try { return action(); }
            finally { HttpContext.Current = null; }
        }

        /// <summary>A framework action request as the admin screens' scripts send it; the reply's JSON.</summary>
        static Dictionary<string, object> Action(string view, string command, object parameters)
        {
            // Walks up from the output directory until it finds a folder holding the web project's
            // config. If none exists, Parent becomes null at the root and the loop throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"))) dir = dir.Parent;
            // Single requires exactly one registration for the framework path. The handler type is
            // then loaded from its type attribute, and Type.GetType throws if it cannot be found.
            var entry = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")).Root.Element("system.web").Element("httpHandlers")
                .Elements("add").Single(e => (string)e.Attribute("path") == "GalsanexFramework.ashx");
            var handler = (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
            // The view travels as a namespace-qualified type name plus assembly, and the
            // parameters travel as a second JSON query value.
            var query = "action=" + HttpUtility.UrlEncode(Json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(Json.Serialize(parameters));
            var output = new StringWriter();
            // The lambda returns 0 only so it fits AsAdmin's Func signature.
            AsAdmin(new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(output)), () => { handler.ProcessRequest(HttpContext.Current); return 0; });
            var result = Json.Deserialize<Dictionary<string, object>>(output.ToString());
            // Any reply carrying a FailureMessage fails the test, with the whole reply as the
            // message.
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        static List<Dictionary<string, object>> List(Dictionary<string, object> result)
        {
            // The List member deserializes as a plain collection, so each item is cast to a
            // dictionary.
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static void Saved(Dictionary<string, object> result)
        {
            // The message is the serialized reply, so a refused save shows every validation it
            // carried.
            Assert.True((bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"], Json.Serialize(result));
        }

        /// <summary>The screen's new record, filled and saved; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            // The key returned below is read from this record, not from the save's reply, so it is
            // whatever NEW put there unless the fill overwrote it.
            var record = List(Action(view, "NEW", new { })).First();
            // Round-tripping the anonymous object through JSON turns it into name-value pairs,
            // with nested objects becoming dictionaries, that overwrite the record's fields.
            foreach (var field in Json.Deserialize<Dictionary<string, object>>(Json.Serialize(fill))) record[field.Key] = field.Value;
            Saved(Action(view, "SAVENEWANDCLOSE", record));
            return (string)record[key];
        }

        /// <summary>The report as the viewer prints it for these parameters.</summary>
        static string Print(Type report, object parameters)
        {
            var pd = new ParameterDictionary();
            // Parameters become a ParameterDictionary the same way, by serializing the anonymous
            // object and copying each member.
            foreach (var p in Json.Deserialize<Dictionary<string, object>>(Json.Serialize(parameters))) pd[p.Key] = p.Value;
            return AsAdmin(new HttpContext(new HttpRequest("Default.aspx", "http://127.0.0.1/admin/reports/viewer/Default.aspx", ""), new HttpResponse(new StringWriter())), () =>
            {
                using (var ms = new MemoryStream())
                {
                    // The report is found by its full name and prepared with the parameters, while
                    // the viewer request above is current.
                    DevExpressReportHelper.SetupAndPrepareReportForRun(report.GetFullName(), pd).ExportToPdf(ms);
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            });
        }

        [Fact]
        public void AGradedCourseOfAnEnrolledStudentPrintsOnItsEndOfSemesterReportAndTranscript()
        {
            var program = Add("ProgramView", "ProgramID", new { Title = "Grade " + Stamp, Abbreviation = "G" });
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + Stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            // The assessment period's id is made here and passed inside the term, so the course
            // and both reports can name the same period.
            var period = Guid.NewGuid().ToString();
            var term = Add("TermView", "TermID", new
            {
                Title = "Fall " + Stamp, Code = "F", SuperTermID = year, BeginDate = "2026-08-15", EndDate = "2026-12-20",
                AssessmentPeriod = new { AssessmentPeriodID = period, AssessmentPeriodTypeID = Add("AssessmentPeriodTypeView", "AssessmentPeriodTypeID", new { Title = "Semester " + Stamp, Abbreviation = "S" }), AssessmentDueDate = "2026-12-20T00:00:00" },
                Program = new { ProgramID = program }
            });
            // A default credit type is saved before the course, and its key is not used again.
            Add("CreditTypeView", "CreditTypeID", new { Title = "Standard " + Stamp, Default = true });
            var studentPerson = Add("PersonView", "PersonID", new { Firstname = "Grace", Lastname = "Hopper " + Stamp });
            var student = Add("StudentView", "StudentID", new { PersonID = studentPerson });
            // The admission is filled by hand instead of through Add because its own key is needed
            // later for the transcript.
            var admission = List(Action("AdmissionView", "NEW", new { })).First();
            // AlsoEnroll is set here, and the later FORSTUDENT lookup takes the first enrollment
            // for the student, so First fails if there is none.
            foreach (var f in new Dictionary<string, object> { { "StudentID", student }, { "AdmittedTermID", term }, { "AdmittedProgramID", program }, { "ClassOfID", Add("ClassOfView", "ClassOfID", new { Title = "Class of " + Stamp }) }, { "AlsoEnroll", true } })
                admission[f.Key] = f.Value;
            Saved(Action("AdmissionView", "SAVENEWANDCLOSE", admission));
            var course = Add("CourseView", "CourseID", new { Title = "Analytical Engines " + Stamp, TermID = term, ProgramID = program, Credits = 1, AssessmentPeriodsSelections = period });
            var enrollment = List(Action("EnrollmentView", "FORSTUDENT", new { StudentID = student })).First()["EnrollmentID"];
            Saved(Action("RegistrationView", "ADD", new { CourseID = course, EnrollmentID = enrollment }));
            var grade = Add("AssessmentView", "AssessmentID", new { Title = "A " + Stamp, Abbreviation = "A", Value = 4, AssessmentGroupID = Add("AssessmentGroupView", "AssessmentGroupID", new { Title = "Letters " + Stamp }) });
            // Every quick-assessment entry of every returned row gets the new grade and a null due
            // date, and the rows are then sent back whole.
            var assessments = List(Action("CourseView", "QUICKASSESSMENT", new { CourseID = course }));
            foreach (var row in assessments)
                foreach (Dictionary<string, object> q in (System.Collections.IEnumerable)row["QuickAssessments"]) { q["AssessmentID"] = grade; q["AssessmentPeriodDueDate"] = null; }
            Saved(Action("CourseView", "SAVEQUICKASSESSMENT", new { CourseID = course, Assessments = assessments }));

            // The report is filtered by the term, program and period made above, and the grade
            // prints after its label.
            var report = Print(typeof(EndOfSemesterStyle1Report), new { TermID = term, ProgramID = program, AssessmentPeriodID = period, ShowGrades = true });
            Assert.Contains("Grace Hopper " + Stamp, report);
            Assert.Contains("Analytical Engines " + Stamp, report);
            Assert.Contains("Assessment: A " + Stamp, report);

            var transcript = Print(typeof(TranscriptsReport), new { AdmissionID = admission["AdmissionID"] });
            Assert.Contains("Detailed Transcript for: Grace Hopper " + Stamp, transcript);
            // The grade's value of 4 prints as "4.000", and the whole transcript is the failure
            // message.
            Assert.True(transcript.IndexOf("Analytical Engines " + Stamp) > 0 && transcript.Contains("4.000"), transcript);

            // A guardian with a mailing address, through the guardian and address screens: the mailing labels print them.
            var guardian = Add("PersonView", "PersonID", new { Firstname = "Walter", Lastname = "Hopper " + Stamp });
            Add("GuardianView", "GuardianID", new { PersonID = guardian, GuardianOfPersonID = studentPerson, LegalGuardian = true, Active = true,
                ApplicationRoleTypeID = Add("ApplicationRoleTypeView", "ApplicationRoleTypeID", new { Title = "Parent " + Stamp, ApplicationRoleCode = "P" + Stamp, Active = true }) });
            var address = Add("AddressView", "AddressID", new { Address1 = Stamp + " Harbor Road", City = "Arlington", Region = "VA", PostalCode = "22201", CountryCode = "US" });
            var join = List(Action("AddressJoinView", "NEW", new { })).First();
            // The join ties the address to the guardian as default and as a mailing address.
            foreach (var f in new Dictionary<string, object> { { "ParentID", guardian }, { "ParentSystemClassID", 10 }, { "AddressID", address }, { "Default", true }, { "ReceiveMail", true } }) join[f.Key] = f.Value;
            // The address screen's save (UpdateWithCreateAddress), from a request with the client's address, which the join's activity log keeps.
            var joined = AsAdmin(new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter())),
                () => AddressJoin.App.UpdateWithCreateAddress(new Guid((string)join["AddressJoinID"]), new ParameterDictionary(join)));
            // This save returns a validation collection rather than a framework reply, so its
            // items are joined into the failure message.
            Assert.True(joined.WasSuccessful, string.Join("; ", joined.GetItems().Select(x => x.PropertyCode + ": " + x.Message)));
            var labels = Print(typeof(EndOfSemesterMailingLabelsReport), new { TermID = term, ProgramID = program, AssessmentPeriodID = period });
            Assert.Contains("Walter Hopper " + Stamp, labels);
            Assert.Contains(Stamp + " Harbor Road", labels);
        }

        [Fact]
        public void AnInvoicePrintsWhatWasPaidAndWhatIsStillDueAndADonationItsReceipt()
        {
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = "Somerville " + Stamp });
            // A total of 250. The payment of 60 below should leave 190 due.
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, SubTotal = 250, Amount = 250, InvoiceNumber = "INV-" + Stamp, BillingFirstName = "Mary", BillingLastName = "Somerville" });
            // APPLYTOINVOICE returns a payment prefilled for the invoice, whose first item is
            // completed and saved.
            var payment = List(Action("PaymentView", "APPLYTOINVOICE", new { InvoiceID = invoice, AmountDue = 60 })).First();
            foreach (var f in new Dictionary<string, object> { { "PaymentType", "Check" }, { "Amount", 60 }, { "CheckNumber", "1843" }, { "NameOnCheck", "Mary Somerville" } }) payment[f.Key] = f.Value;
            Saved(Action("PaymentView", "SAVEFORINVOICE", payment));

            var printed = Print(typeof(SingleInvoiceReport), new { InvoiceID = invoice });
            Assert.Contains("Invoice #INV-" + Stamp, printed);
            Assert.Contains("Total: 250.0000", printed);
            Assert.Contains("Paid: 60.0000", printed);
            // 250 less the 60 paid is 190, and amounts print with four decimals.
            Assert.Contains("Still Due: 190.0000", printed);

            // The donation screen's save (DonationAdminNewView's SAVE) on its new shape, from a request with
            // the client's address, which the donation's activity log keeps.
            var profile = AsAdmin(new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter())), () =>
            {
                // The shape is built for the person, both the amount and the one-time amount are
                // 500, and the date overrides the donation's own.
                var shape = Donation.App.GetNewAdminDonationShape(new Guid(person), 10, null);
                shape.Amount = shape.OneTimeAmount = 500;
                shape.OverrideDonatedOnDate = "2026-11-20";
                shape.PaymentOptions = new PaymentOptionsShape { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "7711", NameOnCheck = "Mary Somerville" };
                var result = Donation.App.SaveNewDonationFromShape(shape);
                Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().Select(x => x.PropertyCode + ": " + x.Message)));
                // The donor profile id is read from the shape after the save, and the receipt is
                // printed for that profile.
                return shape.DonorProfileID;
            });

            var receipt = Print(typeof(DonationTaxReceiptByDonorProfileReport), new { DonorProfileID = profile });
            Assert.Contains("Mary Somerville " + Stamp, receipt);
            Assert.Contains("2026-11-20", receipt);
            Assert.Contains("500.00", receipt);

            // The SYBUNT report's chooser gets its parameters (its years pick from past years).
            var grid = List(Action("DevExpressReportParameters", "GRID", new { ReportType = typeof(Galsanex.Platform.Application.Reporting.DonationReports.DonorProfiles.DonorProfilesSYBUNTReportv2).FullName }));
            Assert.Contains(grid, x => (string)x["Key"] == "DonatedOnSomeYear" && x["PickListItems"] != null);
        }

        /// <summary>A one-time check gift of the amount, saved as the donation screen saves it (in the campaign, if one); its donor profile.</summary>
        static Guid? Gift(string person, decimal amount, string date, string campaign = null)
        {
            return AsAdmin(new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "admin/", "", new StringWriter())), () =>
            {
                var shape = Donation.App.GetNewAdminDonationShape(new Guid(person), 10, null);
                shape.Amount = shape.OneTimeAmount = amount;
                shape.OverrideDonatedOnDate = date;
                if (campaign != null) shape.DonationCampaignID = new Guid(campaign);
                // Each gift uses the same offline check details; only the amount, date and
                // campaign vary.
                shape.PaymentOptions = new PaymentOptionsShape { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "7712", NameOnCheck = "Ada" };
                var result = Donation.App.SaveNewDonationFromShape(shape);
                Assert.True(result.WasSuccessful, string.Join("; ", result.GetItems().Select(x => x.PropertyCode + ": " + x.Message)));
                return shape.DonorProfileID;
            });
        }

        [Fact]
        public void DonationsByCampaignPrintsEachGiftAndTheCampaignsTotals()
        {
            var campaign = Add("DonationCampaignView", "DonationCampaignID", new { Title = "Campaign " + Stamp, BeginDate = "2026-07-01", EndDate = "2027-06-30", GoalAmount = 2000, Active = true });
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Lovelace " + Stamp });
            // Two gifts of 100 and 200 go into a campaign with a goal of 2000.
            Gift(person, 100, "2026-08-01", campaign);
            Gift(person, 200, "2026-10-15", campaign);

            // A gift's row (amount, paid, balance), then the summary's gifts, collected and away from the goal.
            var printed = Print(typeof(Galsanex.Platform.Application.Reporting.ReportNew.Donations.DonationsByCampaign), new { DonationCampaignID = campaign });
            // This is the second gift's row: amount 200, paid 200, balance 0. Carriage returns are
            // removed so line breaks match either way.
            Assert.Contains("200.0000\n200.0000\n0.0000\n", printed.Replace("\r", ""));
            // 300 is the two gifts' sum, and 1700 is the 2000 goal less that sum.
            Assert.Contains("300.0000\n0\n300.0000\n1700.0000\n", printed.Replace("\r", ""));
        }

        [Fact]
        public void ADonorReportWithNoRowsSaysItWasEmpty()
        {
            // No donor profile gave in 2000 and never since.
            var printed = Print(typeof(Galsanex.Platform.Application.Reporting.DonationReports.DonorProfiles.DonorProfilesRecencyReportv2), new { YearStyleChoice = "CalendarYear", DonatedOnSomeYear = "2000" });
            // With no matching rows the report must still print, showing the empty-report text.
            Assert.Contains("The report was empty.", printed);
        }

        [Fact]
        public void ADonorProfilesSummaryReportPrintsItsGiftsAndGivingSummary()
        {
            var person = Add("PersonView", "PersonID", new { Firstname = "Emmy", Lastname = "Noether " + Stamp });
            // One gift is dated today and one a year earlier, so they fall in different years of
            // the giving summary.
            var profile = Gift(person, 120, DateTime.Now.ToString("yyyy-MM-dd"));
            Gift(person, 45, DateTime.Now.AddYears(-1).ToString("yyyy-MM-dd"));

            // The two gifts, then this year's and last year's gifts in the giving summary.
            var printed = Print(typeof(Galsanex.Platform.Application.Reporting.ReportNew.Donations.DonorProfileSummaryReport), new { DonorProfileID = profile }).Replace("\r", "");
            Assert.Contains("Emmy Noether " + Stamp, printed);
            // The gifts print next to each other in this order, this year's 120 before last year's
            // 45.
            Assert.Contains("\n120.0000\n45.0000\n", printed);
        }
    }
}
