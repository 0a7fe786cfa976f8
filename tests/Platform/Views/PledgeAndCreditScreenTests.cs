/*
 * Runs the application's view handler in-process and drives the pledge, invoice, payment and
 * family screens through it with JSON requests, checking the JSON answers. Request finds the
 * handler type registered for GalsanexFramework.ashx in web.config, runs it on a
 * SimpleWorkerRequest that writes into a StringWriter, and parses the body. Action builds the
 * action query from a short view name, a command and parameters. Add, Rows and Saved turn that
 * into "make a record and keep its key", "read the List" and "require WasSuccessful". Each test
 * creates its records in order, because later records need the keys of earlier ones. Each test
 * uses a tick stamp in names and titles so its rows can be picked out of grids that may hold other
 * rows.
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
    /// The admin's Renewable Pledges screen and its Renew button, the family invoices' Split
    /// Invoice screen and the family's Payment Methods tab, as action requests to the handler
    /// that Galsanex.Platform.Web's web.config registers for GalsanexFramework.ashx, signed in as the administrator.
    /// </summary>
    public class PledgeAndCreditScreenTests
    {
        /// <summary>
        /// Runs once, before any member of the class is used, so the hosting types in Request find
        /// an application path and a virtual root of "/" without a web server.
        /// </summary>
        static PledgeAndCreditScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// One serializer is shared by every helper: it builds the query parts, parses each answer,
        /// and turns anonymous fill objects into dictionaries in Add and OpenPledge.
        /// </summary>
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>
        /// The view is sent as an assembly-qualified type name, so "InvoiceView" becomes
        /// "Galsanex.Platform.Application.Views.InvoiceView, Galsanex.Platform.Application". Each
        /// JSON part is URL-encoded so its quotes and braces survive the query string. When
        /// modifiers is null, the modifiers part is left out entirely rather than sent as null.
        /// </summary>
        static Dictionary<string, object> Action(string view, string command, object parameters, object modifiers = null)
        {
            return Request("action=" + HttpUtility.UrlEncode(Json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(Json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(Json.Serialize(modifiers))));
        }

        /// <summary>A request to the handler (an action, or view= for the view's configuration, as the client asks for it).</summary>
        static Dictionary<string, object> Request(string query)
        {
            // Walks up from the test output directory until a parent holds the web project's
            // web.config, so the tests find it wherever the build places them.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"))) dir = dir.Parent;
            // Single requires exactly one httpHandlers add entry for GalsanexFramework.ashx; none
            // or several throw before any request is made.
            var entry = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")).Root.Element("system.web").Element("httpHandlers")
                .Elements("add").Single(e => (string)e.Attribute("path") == "GalsanexFramework.ashx");
            // The response body is collected here; the worker request writes the response into
            // this writer.
            var output = new StringWriter();
            var context = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("GalsanexFramework.ashx", query, output));
            // The handler sees an authenticated user named admin with no roles.
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // The handler can reach the request through the static HttpContext.Current, so it is
            // set for the call; the finally resets it even when the handler throws, so a later
            // request never sees this context.
            HttpContext.Current = context;
            // A new handler instance is created on every request. throwOnError makes a misnamed
            // type fail here. Flush pushes the buffered response into the StringWriter; without it
            // the body read below could be empty.
            try { ((IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true))).ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            // JSON objects in the answer come back as dictionaries; arrays are read through the
            // non-generic IEnumerable, as Rows does.
            var result = Json.Deserialize<Dictionary<string, object>>(output.ToString());
            // Any answer carrying FailureMessage fails the test, with the whole body as the
            // message. This checks only that the request itself ran; save validations are checked
            // by Saved.
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        /// <summary>
        /// A missing List key throws, so this is only used on commands whose answer carries one.
        /// </summary>
        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        /// <summary>
        /// Save commands report their outcome under Validations, not through FailureMessage. The
        /// whole answer is the failure message, so the validation text shows up when a save is
        /// refused.
        /// </summary>
        static void Saved(Dictionary<string, object> result)
        {
            Assert.True((bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"], Json.Serialize(result));
        }

        /// <summary>The screen's new record, filled and saved; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            // The NEW form is the template, so the defaults and the key the server fills in are
            // kept and only the fill's fields are overwritten. The key returned below is the one
            // NEW supplied, not one read back after the save.
            var record = Rows(Action(view, "NEW", new { })).First();
            // The fill is serialized and parsed back into a dictionary: new { Firstname = "Mary",
            // Lastname = stamp } yields two entries that replace those two fields, and nested
            // anonymous objects become nested dictionaries.
            foreach (var f in Json.Deserialize<Dictionary<string, object>>(Json.Serialize(fill))) record[f.Key] = f.Value;
            Saved(Action(view, "SAVENEWANDCLOSE", record));
            return (string)record[key];
        }

        [Fact]
        public void AFamilyInvoiceIsSplitInTwoByThePercentageChosen()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = stamp });
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, FamilyID = family, SubTotal = 250, Amount = 250, InvoiceNumber = "INV-" + stamp, BillingFirstName = "Mary", BillingLastName = stamp });

            // The split form for an unsplit invoice shows the whole of it, 100%, on the original.
            var form = Rows(Action("InvoiceView", "SplitInvoiceForFamily", new { InvoiceID = invoice, FamilyID = family })).Single();
            Assert.Equal(100m, Convert.ToDecimal(form["OriginalPercentage"]));
            // Moves 40% to a new invoice for the same family: 40% of 250 is 100 on the new
            // invoice, leaving 150 on the original.
            var split = Action("InvoiceView", "DoSplit", new { InvoiceID = invoice, NewPercentage = 40, NewFamilyID = family });
            Saved(split);
            Assert.Equal(150m, Convert.ToDecimal(Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single()["Amount"]));
            // DoSplit answers the new invoice's key as Validations.Data, so the second half is
            // read back by that key.
            var other = Rows(Action("InvoiceView", "EDIT", new { InvoiceID = ((Dictionary<string, object>)split["Validations"])["Data"] })).Single();
            Assert.Equal(100m, Convert.ToDecimal(other["Amount"]));
            // NewFamilyID was the invoice's own family, so the new half belongs to it too.
            Assert.Equal(family, other["FamilyID"]);
        }

        [Fact]
        public void AnInvoicesApplyAvailableCreditOffersWhatIsLeftAfterAnEarlierApplication()
        {
            // Payments of 50, 30 and 20, 80 of them applied: the family's payments are read with their applications (Payment.App.GetListForFamilyWithAppliedInfo).
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = stamp });
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, FamilyID = family, SubTotal = 200, Amount = 200, InvoiceNumber = "INV-" + stamp, BillingFirstName = "Mary", BillingLastName = stamp });
            // Three separate family payments of 50, 30 and 20, which together are 100 of credit on
            // account.
            foreach (var amount in new[] { 50, 30, 20 })
                Saved(Action("PaymentView", "SaveForFamily", new { FamilyID = family, PaymentType = "Cash", Amount = amount, ScheduleChoice = "APPLY_TODAY" }));
            // The credit form is read first and sent back with its fields set, as the screen would
            // send it.
            var credit = Rows(Action("InvoiceView", "ApplyAvailableCredit", new { InvoiceID = invoice, FamilyID = family })).Single();
            // Applies 80 of the 100 now, so 20 is expected to remain.
            credit["ScheduleChoice"] = "APPLY_TODAY"; credit["AmountToApply"] = 80;
            Saved(Action("InvoiceView", "DoApplyAvailableCredit", credit));

            // Reading the form again must reflect the earlier application: 100 paid less 80
            // applied is 20.
            var form = Rows(Action("InvoiceView", "ApplyAvailableCredit", new { InvoiceID = invoice, FamilyID = family })).Single();
            Assert.Equal(20m, Convert.ToDecimal(form["AvailableCredit"]));
        }

        [Fact]
        public void AFamilysTotalPaidAndUnappliedBalanceAreItsInvoicesAndPayments()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = stamp });
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, FamilyID = family, SubTotal = 200, Amount = 200, InvoiceNumber = "INV-" + stamp, BillingFirstName = "Mary", BillingLastName = stamp });
            // A $120 family credit (Apply Credit), $80 of it applied to the invoice (Apply Available Credit).
            Saved(Action("PaymentView", "SaveForFamily", new { FamilyID = family, Amount = 120, PaymentType = "Check", CheckNumber = "102", NameOnCheck = "Mary " + stamp }));
            // Sent without reading the credit form first; the parameters alone name the invoice,
            // the family, the amount and the schedule choice.
            Saved(Action("InvoiceView", "DoApplyAvailableCredit", new { InvoiceID = invoice, FamilyID = family, AmountToApply = 80, ScheduleChoice = "APPLY_TODAY" }));

            // The member is what FamilyMemberCount counts below, where 1 is expected.
            Add("FamilyMemberView", "FamilyMemberID", new { FamilyID = family, PersonID = person, Role = "HEADOFHOUSEHOLD", FinanciallyResponsible = true });

            // Edit Family's header (the invoice is due today: 120 of it is current) and the family grid's row.
            var edit = Rows(Action("FamilyView", "EDIT", new { FamilyID = family })).Single();
            // Traced from the setup: total 200 (the invoice), paid 80 (applied), unapplied 120 -
            // 80 = 40, and 200 - 80 = 120 still due, both now and next.
            Assert.Equal(new[] { 200m, 80m, 40m, 120m, 120m }, new[] { "AccountTotal", "AmountPaid", "UnappliedBalance", "CurrentDue", "NextAmount" }.Select(f => Convert.ToDecimal(edit[f])));
            Assert.Equal(new object[] { "Outstanding", "Mary " + stamp }, new[] { edit["Status"], edit["FamilyGreetingPrimary"] });
            var row = Rows(Action("FamilyView", "GRID", new { })).Single(r => (string)r["FamilyID"] == family);
            // The grid row carries the same total and unapplied balance as the header, plus one
            // invoice and the one member added above.
            Assert.Equal(new[] { 200m, 40m, 1m, 1m }, new[] { "AccountTotal", "UnappliedBalance", "InvoiceCount", "FamilyMemberCount" }.Select(f => Convert.ToDecimal(row[f])));
        }

        [Fact]
        public void TheFamiliesGridsHasInvoicesFilterLeavesOutTheFamiliesWithInvoicesForNo()
        {
            // The toolbar's By Has Invoices pick list goes as the grid's column filter HasInvoices (renderManager.js renderToolbar).
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = stamp });
            var billed = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            var unbilled = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Ann", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Ann " + stamp, FamilyGreetingAllCalculated = "Ann " + stamp });
            Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, FamilyID = billed, SubTotal = 200, Amount = 200, InvoiceNumber = "INV-" + stamp, BillingFirstName = "Mary", BillingLastName = stamp });

            // The filter is sent twice: as a HasInvoices parameter and as a Bool column filter in
            // the modifiers. In both, "false" is a string, as the client sends it.
            var rows = Rows(Action("FamilyView", "GRID", new { HasInvoices = "false" }, new { ColumnFilters = new[] { new { PropertyName = "HasInvoices", Type = "Bool", Value = "false" } } })).Select(r => (string)r["FamilyID"]).ToList();
            // Both families share the stamp in their names, so only the HasInvoices filter tells
            // them apart.
            Assert.Contains(unbilled, rows);
            Assert.DoesNotContain(billed, rows);
        }

        [Fact]
        public void APaidUpFamilysRowIsGreenAndCarriesItsMembersEmails()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = stamp });
            // Sets the email as the person's default; the family row's FamilyEmails is checked for
            // it below.
            Add("EmailAddressView", "EmailAddressID", new { ParentID = person, ParentSystemClassID = 10, Email = "mary" + stamp + "@school.test", Default = true });
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            Add("FamilyMemberView", "FamilyMemberID", new { FamilyID = family, PersonID = person, Role = "HEADOFHOUSEHOLD", FinanciallyResponsible = true });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, FamilyID = family, SubTotal = 100, Amount = 100, InvoiceNumber = "INV-" + stamp, BillingFirstName = "Mary", BillingLastName = stamp });
            Saved(Action("PaymentView", "SaveForFamily", new { FamilyID = family, Amount = 100, PaymentType = "Check", CheckNumber = "103", NameOnCheck = "Mary " + stamp }));
            // 100 paid and 100 applied to a 100 invoice leaves nothing due, which is what Paid in
            // Full and the green flag are checked against.
            Saved(Action("InvoiceView", "DoApplyAvailableCredit", new { InvoiceID = invoice, FamilyID = family, AmountToApply = 100, ScheduleChoice = "APPLY_TODAY" }));

            var row = Rows(Action("FamilyView", "GRID", new { })).Single(r => (string)r["FamilyID"] == family);
            // With one member and one email, FamilyEmails is expected to be exactly that address.
            Assert.Equal(new object[] { "Paid in Full", true, "mary" + stamp + "@school.test" }, new[] { row["Status"], row["IsGreenStatus"], row["FamilyEmails"] });
        }

        [Fact]
        public void AFamilysAdjustmentCreditIsStoredForTheAmountEntered()
        {
            // Apply Credit's Adjustment sends its amount as Amount, as every other type does.
            var stamp = DateTime.Now.Ticks.ToString();
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            Saved(Action("PaymentView", "SaveForFamily", new { FamilyID = family, PaymentType = "Adjustment", Amount = 35 }));
            // The payment's description carries the stored amount, shown as 35.0000, so an
            // adjustment stored for any other amount fails here.
            Assert.Equal("Adjustment for 35.0000", Rows(Action("PaymentView", "ForFamily", new { FamilyID = family })).Single()["PaymentDescription"]);
        }

        [Fact]
        public void AnInvoicesAdjustmentPaymentIsStoredForTheAmountEntered()
        {
            // An invoice's Add Payment (Save and Apply) sends an Adjustment's amount as Amount too.
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = stamp });
            // This invoice has no family; the payment is saved against the invoice alone.
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, OwnerSystemClassID = 10, SubTotal = 200, Amount = 200, InvoiceNumber = "INV-" + stamp, BillingFirstName = "Mary", BillingLastName = stamp });
            Saved(Action("PaymentView", "SAVEFORINVOICE", new { InvoiceID = invoice, PaymentType = "Adjustment", Amount = 35 }));
            // The payment is read back through its application to the invoice, and the description
            // carries the amount stored.
            Assert.Equal("Adjustment for 35.0000", Rows(Action("PaymentAppliedToInvoiceView", "FORINVOICE", new { InvoiceID = invoice })).Single()["PaymentDescription"]);
        }

        [Fact]
        public void AFamilysPaymentMethodsTabListsNoneForANewFamily()
        {
            // The family form's Payment Methods tab: its rows' selections are added to the base's (an empty set, not null).
            var stamp = DateTime.Now.Ticks.ToString();
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            // Assert.Empty needs the List to be present and empty; a missing List would throw in
            // Rows.
            Assert.Empty(Rows(Action("ExternalPaymentProfileView", "ForFamily", new { FamilyID = family })));
        }

        [Fact]
        public void AFamilysPaymentPlansTabListsAPlanThatHasNoPolicy()
        {
            // The family form's Payment Plans tab lists a plan that has no policy (its policy's flags read as null failed the tab).
            var stamp = DateTime.Now.Ticks.ToString();
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Mary", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Mary " + stamp, FamilyGreetingAllCalculated = "Mary " + stamp });
            // The (string) cast makes the serializer send an explicit null for the policy rather
            // than leave the field at the NEW form's value.
            Add("PaymentPlanView", "PaymentPlanID", new { FamilyID = family, PaymentPlanType = "Miscellaneous (Ad Hoc)", Title = "Plan " + stamp, PaymentPlanPolicyID = (string)null });
            Assert.Equal("Plan " + stamp, Rows(Action("PaymentPlanView", "FORFAMILY", new { FamilyID = family })).Single()["Title"]);
        }

        /// <summary>Toggle On/Offline on an online plan answers the offline method as the plan's ExternalPaymentProfileID (it
        /// answered it as the method's title, so the title showed a GUID and the method stayed).</summary>
        [Fact]
        public void TogglingAPlanOfflineAnswersTheOfflineMethodsKey()
        {
            // No record is made. ToggleOffline is sent only the two flags, and its
            // Validations.Data answer is read as a dictionary of the plan fields to change.
            var answer = (Dictionary<string, object>)((Dictionary<string, object>)Action("PaymentPlanView", "ToggleOffline", new { IsPaidOffline = false, AllowOffline = true })["Validations"])["Data"];
            // The answered ExternalPaymentProfileID must be the offline method's constant key.
            Assert.Equal(Galsanex.Platform.Application.ExternalPaymentProfile.ExternalPaymentProfilePickList.OFFLINE_PAYMENT_PLAN_GUID, answer["ExternalPaymentProfileID"]);
        }

        /// <summary>An open pledge of 1200 in monthly installments for a year, 100 of it paid at once by check; its DonationID.</summary>
        static string OpenPledge(string stamp)
        {
            // The donor is built by hand, not with Add, because its key is read from the record
            // itself below.
            var donor = Rows(Action("PersonView", "NEW", new { })).First();
            donor["Firstname"] = "Mary"; donor["Lastname"] = stamp;
            Saved(Action("PersonView", "SAVENEWANDCLOSE", donor));
            // The new pledge form is asked for on behalf of the donor, by ParentID and
            // ParentSystemClassID.
            var pledge = Rows(Action("DonationAdminNewView", "MAIN", new { ParentID = donor["PersonID"], ParentSystemClassID = 10 })).First();
            // The fill is copied in the same way as in Add. PaymentOptions becomes a nested
            // dictionary with the offline check details.
            foreach (var f in Json.Deserialize<Dictionary<string, object>>(Json.Serialize(new
            {
                Amount = 1200, OneTimeAmount = 1200, GivingName = "Mary " + stamp, GiveOption = "Once", GiveOncePaymentScheduleChoice = "PaySomeNowAndInstallmentsOffline",
                PledgeScheduleType = "Periodic", PledgeEveryCount = 1, PledgeEveryInterval = "MONTH", PledgeForCount = 1, PledgeForInterval = "YEAR", PledgeStartDate = "2026-12-13",
                MakeInitialPayment = true, PledgeInitialPaymentAmount = 100,
                PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "1843", NameOnCheck = "Mary " + stamp }
            }))) pledge[f.Key] = f.Value;
            // Saving makes the pledge and its initial check payment of 100, leaving 1200 - 100 =
            // 1100 to the schedule that the later tests sum.
            Saved(Action("DonationAdminNewView", "SAVE", pledge));
            // The pledge is found in the Open Pledge list by its donor title, "Lastname,
            // Firstname"; Single requires exactly one such row for this stamp.
            return (string)Rows(Action("DonationPaymentsView", "FORDONATIONS", new { DonationType = "Open Pledge" })).Single(x => (string)x["DonorTitle"] == stamp + ", Mary")["DonationID"];
        }

        [Fact]
        public void AnOpenPledgesScheduleRowsSayWhatIsPaid()
        {
            // Invoice.App.GetLatestInfo's schedule rows carry their Status and amounts (without them the donor portal's pledge read "paid" on every row).
            var rows = ((System.Collections.IEnumerable)Rows(Action("DonationAdminEditView", "STATUS", new { DonationID = OpenPledge(DateTime.Now.Ticks.ToString()) })).Single()["PaymentSchedules"]).Cast<Dictionary<string, object>>().ToList();
            // The 100 paid at once must show as the first row Paid and the second Partial; later
            // rows are not checked.
            Assert.Equal(new[] { "Paid", "Partial" }, rows.Take(2).Select(x => (string)x["Status"]));
        }

        static List<Dictionary<string, object>> Schedule(string donation)
        {
            // STATUS answers one row, whose PaymentSchedules list holds the pledge's installments.
            return ((System.Collections.IEnumerable)Rows(Action("DonationAdminEditView", "STATUS", new { DonationID = donation })).Single()["PaymentSchedules"]).Cast<Dictionary<string, object>>().ToList();
        }

        [Fact]
        public void APledgesScheduleIsThePledgeLessItsInitialPayment()
        {
            // 1200 less the 100 paid at once, over the twelve months.
            Assert.Equal(1100m, Schedule(OpenPledge(DateTime.Now.Ticks.ToString())).Sum(x => Convert.ToDecimal(x["AmountDue"])));
        }

        /// <summary>The part of a layout (as the handler gives it to the client) that holds the property.</summary>
        static Dictionary<string, object> Part(object layout, string property)
        {
            // Depth-first search. A dictionary matches when its PropertyName is the property and
            // it carries a DataAwareness rule; otherwise its values, or a list's items, are
            // searched in turn. Strings are skipped because a string is also IEnumerable. The
            // first match wins; null means none.
            var d = layout as Dictionary<string, object>;
            if (d != null && (d.ContainsKey("PropertyName") && (string)d["PropertyName"] == property && d.ContainsKey("DataAwareness"))) return d;
            var children = d != null ? d.Values : layout as System.Collections.IEnumerable;
            if (children == null || layout is string) return null;
            foreach (var c in children) { var found = Part(c, property); if (found != null) return found; }
            return null;
        }

        [Fact]
        public void ChangePledgeOnAnOfflinePledgeOffersTheOfflineChoicesAndChangesItsTotal()
        {
            var pledge = OpenPledge(DateTime.Now.Ticks.ToString());
            // The form values the DataAwareness rules are checked against.
            var form = Rows(Action("DonationChangePledgeView", "MAIN", new { DonationID = pledge })).Single();
            // The view's layout is asked for with view= rather than action=, as the client loads
            // it.
            var layout = Request("view=" + HttpUtility.UrlEncode(Json.Serialize(new { View = "Galsanex.Platform.Application.Views.DonationChangePledgeView, Galsanex.Platform.Application" })));
            // The client disables a part with a Disable rule while the form's value matches, and enables one with an Enable rule only while it matches.
            Func<string, bool> enabled = property =>
            {
                // Part returning null makes this throw, so both properties must have a rule in the
                // layout.
                var rule = (Dictionary<string, object>)Part(layout, property)["DataAwareness"];
                // Compared as strings, ignoring case, so a boolean true in the form matches a rule
                // value of "True".
                var matches = string.Equals(Convert.ToString(form[(string)rule["PropertyName"]]), Convert.ToString(rule["Value"]), StringComparison.OrdinalIgnoreCase);
                // Example: a rule of type Disable on a property whose form value equals the rule's
                // Value gives matches = true, so the part reads as disabled.
                return ((string)rule["Type"]).ToLower().StartsWith("disable") ? !matches : matches;
            };
            // On an offline pledge, the offline choices must be enabled and the online ones
            // disabled.
            Assert.Equal(new[] { true, false }, new[] { enabled("ChangePledgeOfflineChoice"), enabled("ChangePledgeOnlineChoice") });

            form["ChangePledgeOfflineChoice"] = "Amount"; form["OneTimeAmount"] = 1300;
            // Changes the amount from 1200 to 1300 through the offline Amount choice.
            Saved(Action("DonationChangePledgeView", "APPLY", form));
            Assert.Equal(1300m, Convert.ToDecimal(Rows(Action("DonationView", "EDIT", new { DonationID = pledge })).Single()["Amount"]));
            // The schedule is checked against the new total of 1300 as well as the donation's
            // amount.
            Assert.Equal(1300m, Schedule(pledge).Sum(x => Convert.ToDecimal(x["AmountDue"])));
        }

        [Fact]
        public void MakePaymentOffersThePaymentModesAndACheckIsStoredAgainstTheSchedule()
        {
            var pledge = OpenPledge(DateTime.Now.Ticks.ToString());
            var options = Rows(Action("UnifiedPaymentItemsView", "NEWPAYMENTOPTIONS", new { DonationID = pledge })).Single()["PaymentModeOptions"];
            // Offline must be one of the payment modes offered.
            Assert.Contains(((System.Collections.IEnumerable)options).Cast<Dictionary<string, object>>(), x => (string)x["Value"] == "Offline");

            // 91.67 is one month of the 1100 schedule (1100 / 12 ≈ 91.67).
            Saved(Action("PledgePaymentsDueView", "APPLYPAYMENT", new { DonationID = pledge, ApplyPledgeAmount = 91.67, PaymentDate = "2026-12-14",
                PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "1850", NameOnCheck = "Mary" } }));
            // After this check, two rows must be Paid: the first row, already Paid, and the one
            // this payment covers.
            Assert.Equal(2, Schedule(pledge).Count(x => (string)x["Status"] == "Paid"));
        }

        [Fact]
        public void ARenewedPledgeLeavesTheRenewablePledgesForItsRenewal()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var id = OpenPledge(stamp);
            // The whole record is read and sent back with one field changed, so the SAVE does not
            // clear the record's other fields.
            var donation = Rows(Action("DonationView", "EDIT", new { DonationID = id })).Single();
            donation["Renewable"] = true;
            Saved(Action("DonationView", "SAVE", donation));

            // Only a pledge marked Renewable is renewed here; the RENEW answer must report
            // success.
            Saved(Action("DonationView", "RENEW", new { DonationID = id }));
            var renewables = Rows(Action("DonationView", "RENEWABLEPLEDGES", new { }));
            // After renewal, the original pledge must leave the renewable list.
            Assert.DoesNotContain(renewables, x => (string)x["DonationID"] == id);
            // The renewal is found by the donor's name, matched exactly or by the stamp alone; the
            // ?? keeps rows with no title from throwing.
            var renewal = renewables.Single(x => (string)x["ParentTitle"] == "Mary " + stamp || ((string)x["ParentTitle"] ?? "").Contains(stamp));
            // The renewal carries the original pledge's 1200.
            Assert.Equal(1200m, Convert.ToDecimal(renewal["Amount"]));
        }
    }
}
