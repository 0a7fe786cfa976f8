/*
 * Exercises the invoicing screens end to end through the handler web.config maps to
 * GalsanexFramework.ashx: invoices, their lines, payments, payment schedules, credit memos,
 * accounting items and payment plan timelines. Send builds one request under an admin user and
 * returns the HttpResponse itself, so a download's headers can be read. Request parses that
 * response as JSON and fails on a FailureMessage, and Action turns a view and command into the
 * query that Request sends. Rows, Saved and Add unwrap a result's List, read
 * Validations.WasSuccessful, and create records with NEW followed by SAVENEWANDCLOSE. Most tests
 * start by creating a person and an accounting item with tick-stamped titles, then build invoices
 * on them.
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
    /// Invoices > New as its form sends it (the person chosen, the line rows, the total the rows give), an action
    /// request to the handler that Galsanex.Platform.Web's web.config registers, signed in as the administrator.
    /// </summary>
    public class InvoiceScreenTests
    {
        /// <summary>
        /// Runs once, before the class is first used. It gives System.Web the application and
        /// virtual paths it reads from the AppDomain, so requests can be built outside a web server
        /// with the output folder as "/".
        /// </summary>
        static InvoiceScreenTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            // Walks up from the test output folder until some parent holds
            // Galsanex.Platform.Web/web.config. If none does, dir becomes null and the loop
            // throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            // Single throws unless exactly one httpHandlers add entry has this path. web.config is
            // reread, and a new handler is created, on every request.
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        static Dictionary<string, object> Action(string view, string command, object parameters)
        {
            var json = new JavaScriptSerializer();
            // Uses the same query format a browser sends: the assembly-qualified view name and
            // command in action, and the record as JSON in parameters, each URL-encoded.
            return Request("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters)));
        }

        static Dictionary<string, object> Request(string query)
        {
            // Everything the handler wrote as text is taken as the JSON result; a non-JSON body
            // makes the Deserialize below throw.
            var output = Send(query).Output.ToString();
            var result = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(output);
            // A FailureMessage fails the test with the raw output as its message. Validation
            // refusals pass here and are left for Saved to read.
            Assert.False(result.ContainsKey("FailureMessage"), output);
            return result;
        }

        /// <summary>The handler's response to the request (its Output, or a download's file headers).</summary>
        static HttpResponse Send(string query)
        {
            // Each request gets a fresh context and response, and the response's text goes to a
            // StringWriter that Output exposes afterwards.
            var context = new HttpContext(new HttpRequest("GalsanexFramework.ashx", "http://127.0.0.1/GalsanexFramework.ashx", query), new HttpResponse(new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            // The ambient context is set only for this request and is cleared in the finally, even
            // when the handler throws.
            HttpContext.Current = context;
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); }
            finally { HttpContext.Current = null; }
            // The response is returned after the context has been cleared, and its headers,
            // ContentType and Output can still be read.
            return context.Response;
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static bool Saved(Dictionary<string, object> result)
        {
            // Throws if the result has no Validations object or no WasSuccessful in it.
            return (bool)((Dictionary<string, object>)result["Validations"])["WasSuccessful"];
        }

        /// <summary>A new record of the view, filled and saved as new; its key.</summary>
        static string Add(string view, string key, object fill)
        {
            // NEW answers with a template record holding the view's defaults and a new key; only
            // its first row is used.
            var record = Rows(Action(view, "NEW", new { })).First();
            var json = new JavaScriptSerializer();
            // The JSON round trip turns the anonymous fill object's properties into name/value
            // pairs, which then overwrite the template's fields.
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, "SAVENEWANDCLOSE", record);
            Assert.True(Saved(result), json.Serialize(result));
            // The key comes from NEW's template as sent with the save, not from the save's
            // response.
            return (string)record[key];
        }

        [Fact]
        public void ANewInvoiceIsTheChosenPersonsWithItsNumberAndLineItems()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Payer " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var invoice = Rows(Action("InvoiceView", "NEW", new { })).First();
            // NEW has already assigned an invoice number before anything is saved.
            Assert.NotEqual("", invoice["InvoiceNumber"]);
            invoice["PersonID"] = person;
            invoice["LineItemAccountingItemID"] = item;
            invoice["LineItemDescription"] = "Fall tuition";
            // The first line sets no quantity and keeps whatever NEW's template holds there. The
            // test expects its total to be 100, one unit at the rate.
            invoice["LineItemRate"] = 100;
            invoice["LineItemAccountingItemID2"] = item;
            invoice["LineItemDescription2"] = "Books";
            invoice["LineItemQuantity2"] = 2;
            invoice["LineItemRate2"] = 25;
            // 150 = 100 + 2 × 25, the total the two rows give, sent as the form would send it.
            invoice["Amount"] = 150;
            Assert.True(Saved(Action("InvoiceView", "SAVENEWANDCLOSE", invoice)));

            // The saved invoice is read back by the InvoiceID that NEW generated.
            var saved = Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice["InvoiceID"] })).Single();
            // The chosen PersonID comes back as the invoice's OwnerID.
            Assert.Equal(person, saved["OwnerID"]);
            Assert.Equal(invoice["InvoiceNumber"], saved["InvoiceNumber"]);
            var lines = Rows(Action("InvoiceLineItemView", "FORINVOICE", new { InvoiceID = invoice["InvoiceID"] }));
            // The totals are sorted before comparing, because FORINVOICE's row order is not part
            // of the check. They are the second line's 2 × 25 = 50 and the first line's 100.
            Assert.Equal(new[] { 50m, 100m }, lines.Select(l => Convert.ToDecimal(l["TotalAmount"])).OrderBy(x => x));
        }

        /// <summary>A filled line with no Accounting Item is refused on that field and nothing is stored (SaveChange skipped the line and stored the rest).</summary>
        [Fact]
        public void ANewInvoiceRefusesAFilledLineWithoutItsAccountingItem()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Unitemed " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Books " + stamp, AccountingTitle = "Books" });
            var invoice = Rows(Action("InvoiceView", "NEW", new { })).First();
            invoice["PersonID"] = person;
            // The first line is filled in (2 × 75 = 150) but has no LineItemAccountingItemID; the
            // second line is complete at 40.
            invoice["LineItemQuantity"] = 2;
            invoice["LineItemDescription"] = "Tuition";
            invoice["LineItemRate"] = 75;
            invoice["LineItemAccountingItemID2"] = item;
            invoice["LineItemDescription2"] = "Books";
            invoice["LineItemRate2"] = 40;
            // 190 = 150 + 40, so the amount agrees with both lines.
            invoice["Amount"] = 190;
            var result = Action("InvoiceView", "SAVENEWANDCLOSE", invoice);
            // A refusal comes back as an unsuccessful Validations result, not a FailureMessage, so
            // Action's own check still passes.
            Assert.False(Saved(result));
            // The serialized result has to name the first line's accounting item field as the
            // failing property.
            Assert.Contains("\"PropertyCode\":\"LineItemAccountingItemID\"", new JavaScriptSerializer().Serialize(result));
            // EDIT by the InvoiceID from NEW returns no row, so the invoice was not stored.
            Assert.Empty(Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice["InvoiceID"] })));
        }

        /// <summary>Accounting Items > New under a parent saves the item with its full title, the parent's and its own, also
        /// past 50 characters (the full title held 50, so such an item was refused).</summary>
        [Fact]
        public void AnAccountingItemUnderAParentIsSavedWithItsLongFullTitle()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var parent = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            // Each title ends with the 18-digit stamp. TitleFull is therefore "Tuition " (8) + 18
            // + ":" (1) + "Extended Day Monthly " (21) + 18 = 66 characters.
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", ParentAccountingItemID = parent, Title = "Extended Day Monthly " + stamp, AccountingTitle = "Extended Day" });
            Assert.Equal("Tuition " + stamp + ":Extended Day Monthly " + stamp, Rows(Action("AccountingItemView", "EDIT", new { AccountingItemID = item })).Single()["TitleFull"]);
        }

        /// <summary>Edit Invoice's record carries PaidInFull, which its Change rule reads (its DataFields left it out, so Change stayed on a paid invoice).</summary>
        [Fact]
        public void EditInvoiceCarriesPaidInFullOnceAPaymentPaysIt()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Paid " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            // Add puts these fields into NEW's template, so a one-line invoice of 100 is created
            // in one step.
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 100, Amount = 100 });
            // The unpaid invoice starts with PaidInFull false.
            Assert.False((bool)Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single()["PaidInFull"]);

            // A check payment of the full 100 through SAVEFORINVOICE pays the invoice off.
            Assert.True(Saved(Action("PaymentView", "SAVEFORINVOICE", new { InvoiceID = invoice, PaymentType = "Check", Amount = 100, CheckNumber = "101", NameOnCheck = "Ada Paid" })));
            Assert.True((bool)Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single()["PaidInFull"]);
        }

        /// <summary>Edit Display Note's Save on an invoice with no true adjustments stores the note (its update sat inside the adjustments' loop).</summary>
        [Fact]
        public void SaveDisplayNoteStoresTheNote()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Noted " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 100, Amount = 100 });

            // UrlEncode sends the note's & as %26 inside parameters, so it reaches the handler as
            // part of the note and not as a query separator.
            Assert.True(Saved(Action("InvoiceView", "SaveDisplayNote", new { InvoiceID = invoice, DisplayNote = "Paid by Smith & Jones" })));
            // Read back through EDIT, the note has to come back unchanged, & included.
            Assert.Equal("Paid by Smith & Jones", Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single()["DisplayNote"]);
        }

        /// <summary>
        /// The Invoices grid (its search box) gives each invoice's status flags and what it still asks for by when (all were
        /// empty; IsOverdue read No on every row), and each By Invoice Status choice lists just its own, there and on the family's Invoices tab (all but Paid in Full listed every open one).
        /// </summary>
        [Fact]
        public void InvoiceGridsShowEachInvoicesStatusAndByInvoiceStatusListsJustItsOwn()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Status " + stamp });
            // All four invoices share one family, so FORFAMILY can be checked with the same
            // filters as the grid.
            var family = Add("FamilyView", "FamilyID", new { AccountTitle = stamp + ", Ada", FamilyNameCalculated = stamp + " Family", FamilyGreetingPrimaryCalculated = "Ada " + stamp, FamilyGreetingAllCalculated = "Ada " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            // Each invoice has one line whose rate equals its Amount, a DueDate in yyyy-MM-dd
            // form, and the shared description that the grid's search matches.
            Func<int, DateTime, string> invoice = (amount, due) => Add("InvoiceView", "InvoiceID", new { PersonID = person, FamilyID = family, InvoiceDescription = "Status " + stamp,
                LineItemAccountingItemID = item, LineItemDescription = "Tuition", LineItemRate = amount, Amount = amount, DueDate = due.ToString("yyyy-MM-dd") });
            // The due dates are set relative to today: a month ago, today, a month ahead, and a
            // month ago again for the invoice that is paid below.
            var past = invoice(100, DateTime.Today.AddMonths(-1));
            var now = invoice(200, DateTime.Today);
            var later = invoice(300, DateTime.Today.AddMonths(1));
            var paid = invoice(400, DateTime.Today.AddMonths(-1));
            // The 400 invoice is paid in full. The expected flags below treat it as paid, not past
            // due, even though its due date has passed.
            Assert.True(Saved(Action("PaymentView", "SAVEFORINVOICE", new { InvoiceID = paid, PaymentType = "Check", Amount = 400, CheckNumber = "101", NameOnCheck = "Ada Status" })));

            var json = new JavaScriptSerializer();
            // Runs GRID with an optional StatusCodeFilter. The Search ALL term carries this run's
            // stamp, and a limit of 25 is enough for all four invoices.
            Func<string, List<Dictionary<string, object>>> grid = status => Rows(Request("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views.InvoiceView, Galsanex.Platform.Application", Command = "GRID" }))
                + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(new { StatusCodeFilter = status }))
                + "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(new { Start = 0, Limit = 25, Search = new { ALL = "Status " + stamp } }))));
            // Each row: IsPastDue IsOutstanding IsCurrent PaidInFull IsOverdue | PastDue CurrentDue FutureDue NextAmount.
            var rows = grid(null).ToDictionary(r => (string)r["InvoiceID"], r => string.Join(" ", new[] { "IsPastDue", "IsOutstanding", "IsCurrent", "PaidInFull", "IsOverdue" }.Select(f => r[f])) + " | "
                + string.Join(" ", new[] { "PastDue", "CurrentDue", "FutureDue", "NextAmount" }.Select(f => r.ContainsKey(f) ? Convert.ToDecimal(r[f]).ToString("0") : "-")));
            // Flags print as True or False from the deserialized booleans; amounts print with no
            // decimals, and as "-" where the row lacks the key. For example, the past invoice is
            // past due and overdue, with 100 past due and 100 next, while the paid one has every
            // amount at 0 and no NextAmount.
            Assert.Equal(new Dictionary<string, string> {
                { past, "True False False False True | 100 0 0 100" },
                { now, "False True False False False | 0 200 0 200" },
                { later, "False False True False False | 0 0 300 300" },
                { paid, "False False False True False | 0 0 0 -" } }, rows);

            // Pairs each By Invoice Status choice with the exact invoices it has to list. "Open"
            // is the three unpaid ones, and "Outstanding + Past Due" is the union of those two
            // choices.
            foreach (var choice in new Dictionary<string, string[]> { { "Paid in Full", new[] { paid } }, { "Open", new[] { past, now, later } }, { "Current", new[] { later } },
                { "Outstanding", new[] { now } }, { "Past Due", new[] { past } }, { "Outstanding + Past Due", new[] { past, now } } })
            {
                // Both sides are sorted, because list order is not part of the check. The grid and
                // the family's FORFAMILY list have to give the same set.
                Assert.Equal(choice.Value.OrderBy(x => x), grid(choice.Key).Select(r => (string)r["InvoiceID"]).OrderBy(x => x));
                Assert.Equal(choice.Value.OrderBy(x => x), Rows(Action("InvoiceView", "FORFAMILY", new { FamilyID = family, StatusCodeFilter = choice.Key })).Select(r => (string)r["InvoiceID"]).OrderBy(x => x));
            }
        }

        [Fact]
        public void CreateCreditMemoMakesANegativeMemoOfTheInvoicesLines()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Credit " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 100, Amount = 100 });

            // CreateCreditMemo answers with one row whose InvoiceID belongs to the new memo, a
            // separate invoice from the original.
            var memoID = Rows(Action("InvoiceView", "CreateCreditMemo", new { InvoiceID = invoice })).Single()["InvoiceID"];
            var saved = Rows(Action("InvoiceView", "EDIT", new { InvoiceID = memoID })).Single();
            Assert.True((bool)saved["IsCreditMemo"]);
            Assert.Equal(person, saved["OwnerID"]);
            // The memo negates the original: its Amount of 100 becomes -100, and its single line
            // does the same.
            Assert.Equal(-100m, Convert.ToDecimal(saved["Amount"]));
            var lines = Rows(Action("InvoiceLineItemView", "FORINVOICE", new { InvoiceID = memoID }));
            Assert.Equal(-100m, Convert.ToDecimal(lines.Single()["TotalAmount"]));
        }

        /// <summary>Edit Invoice > Invoice Line Items > Remove of a line: the invoice's amount and subtotal are its remaining lines' sum (they kept the old total).</summary>
        [Fact]
        public void RemovingALineLeavesTheInvoiceItsRemainingLinesSum()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Removed " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            // The invoice starts at 30, and a separate line of 1 × 5 is added through the line
            // item view.
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 30, Amount = 30 });
            var line = Add("InvoiceLineItemView", "InvoiceLineItemID", new { InvoiceID = invoice, AccountingItemID = item, Description = "Late fee", Quantity = 1, Rate = 5, TotalAmount = 5 });
            // Adding that line has already raised the invoice to 35 = 30 + 5 before anything is
            // removed.
            Assert.Equal(35m, Convert.ToDecimal(Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single()["Amount"]));

            // The line's key goes together with its invoice's key, with Confirmed set to true.
            Assert.True(Saved(Action("InvoiceLineItemView", "DELETEFORINVOICE", new { InvoiceLineItemID = line, InvoiceID = invoice, Confirmed = true })));
            var saved = Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single();
            // Both Amount and SubTotal have to drop back to the remaining line's 30.
            Assert.Equal(new[] { 30m, 30m }, new[] { Convert.ToDecimal(saved["Amount"]), Convert.ToDecimal(saved["SubTotal"]) });
        }

        [Fact]
        public void ANewInvoiceStoresTheScheduleItCopiesFromAnother()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Schedule " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var source = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 300, Amount = 300 });
            // The source invoice of 300 gets two schedule rows of 150 each, half its amount
            // apiece.
            foreach (var due in new[] { "9/1/2030", "10/1/2030" })
                Add("PaymentScheduleView", "PaymentScheduleID", new { InvoiceID = source, PaymentDueDate = due, AmountDue = 150 });

            // The new invoice of 100 copies the source invoice's schedule, with the choice fields
            // passed as the form sends them.
            var copy = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Books", LineItemRate = 100, Amount = 100,
                PaymentScheduleTypeChoice = "Schedule (of any Invoice)", PaymentScheduleToCopyInvoiceID = source, PaymentScheduleDateChoice = "1/1/2030" });
            var schedule = Rows(Action("PaymentScheduleView", "FORINVOICE", new { InvoiceID = copy }));
            // Each copied row is 50 = 150 / 300 × 100, the source's share applied to the new
            // amount; the comparison follows FORINVOICE's order.
            Assert.Equal(new[] { 50m, 50m }, schedule.Select(s => Convert.ToDecimal(s["AmountDue"])));
        }

        /// <summary>An invoice's Download, as the portal's grids and View Invoice send it (the invoice's record), gives its PDF (its method read a property nothing filled, and the handler lost the PDF its method answered).</summary>
        [Fact]
        public void DownloadGivesTheInvoicesPdf()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Download " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 100, Amount = 100 });

            // The EDIT record is sent whole as the parameters, just as the portal's grids and View
            // Invoice send it.
            var record = Rows(Action("InvoiceView", "EDIT", new { InvoiceID = invoice })).Single();
            var json = new JavaScriptSerializer();
            // Uses Send rather than Request, because the answer is a file and not JSON.
            var download = Send("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views.InvoiceView, Galsanex.Platform.Application", Command = "DOWNLOADASPDF" })) + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(record)));
            // The text Output is empty, so the answer did not come as a JSON body.
            Assert.Equal("", download.Output.ToString());
            Assert.Equal("application/pdf", download.ContentType);
            // The file name is built from the invoice number: a quoted Invoice_<number>.pdf, sent
            // as an attachment.
            Assert.Equal("attachment; filename=\"Invoice_" + record["InvoiceNumber"] + ".pdf\"", download.Headers["Content-Disposition"]);
        }

        /// <summary>View Invoice of the invoice Generate Invoices makes from two checked-out extended-care signups at $20 an occurrence: its record shows Extended Care Charges (a tuition invoice's does not), the panel's list sorted by its grid's Date column gives the two charges in that order (the sort on OccuranceDate threw), and View opens one.</summary>
        [Fact]
        public void ViewInvoiceListsTheExtendedCareChargesByDate()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var year = Add("SuperTermView", "SuperTermID", new { Title = "Year " + stamp, Code = "Y", BeginDate = "2026-08-15", EndDate = "2027-06-15", WorkBeginDate = "2026-08-01", WorkEndDate = "2027-06-30" });
            // The session runs from Monday 2027-01-04 to Friday 2027-01-08, so the two-day rule
            // finalized next gives two occurrences, 01-04 and 01-06.
            var session = Add("ExtendedCareSessionView", "ExtendedCareSessionID", new { Title = "After School " + stamp, Abbreviation = "AS", BeginDate = "2027-01-04", EndDate = "2027-01-08", SuperTermID = year, Active = true });
            Action("ExtendedCareSessionView", "FinalizeOccurrences", new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "SystemClassID", 8001 }, { "BeginDate", "2027-01-04T00:00:00" },
                { "UntilDateTime", "2027-01-08T00:00:00" }, { "BeginTime", "15:00" }, { "EndTime", "18:00" }, { "Frequency", "week" }, { "Interval", "1" }, { "ByDay", "{\"1\":true,\"3\":true}" } });
            // The configuration is built through NewSignUpConfiguration and SaveNewWithMeta rather
            // than Add, at a rate of 20 per occurrence.
            var config = Rows(Action("ExtendedCareSessionSignupConfigView", "NewSignUpConfiguration", new { ExtendedCareSessionID = session })).Single();
            foreach (var f in new Dictionary<string, object> { { "ExtendedCareSessionID", session }, { "Title", "Every Day " + stamp }, { "SignupModelCode", "All Occurrences" }, { "Active", true }, { "RatePerType", "PER_OCCURRENCE" }, { "RatePerValue", 20 } })
                config[f.Key] = f.Value;
            Assert.True(Saved(Action("ExtendedCareSessionSignupConfigView", "SaveNewWithMeta", config)));
            var child = Add("PersonView", "PersonID", new { Firstname = "Mila", Lastname = "Care " + stamp });
            var guardian = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Care " + stamp });
            // The guardian link matters for the lookup further down: the generated invoice is
            // found by OwnerID = guardian, not by the child.
            Add("GuardianView", "GuardianID", new { PersonID = guardian, GuardianOfPersonID = child, LegalGuardian = true, Active = true });
            var signup = Rows(Action("ExtendedCareSignupView", "NewForExtendedCareSessionAdmin", new { ExtendedCareSessionID = session })).Single();
            signup["ExtendedCareSessionSignupConfigID"] = config["ExtendedCareSessionSignupConfigID"];
            signup["ExtendedCareParticipantID"] = Add("ExtendedCareParticipantView", "ExtendedCareParticipantID", new { PersonID = child, Active = true });
            Action("ExtendedCareSignupView", "RunSignups", signup);
            // Every signup row of the session is checked in at its occurrence's start and checked
            // out at its end.
            foreach (var row in Rows(Action("ExtendedCareSignupView", "GridForExtendedCareSessionView", new { ExtendedCareSessionID = session })))
            {
                Assert.True(Saved(Action("ExtendedCareSignupView", "CheckInAtOccurrenceBegin", row)));
                Assert.True(Saved(Action("ExtendedCareSignupView", "CheckOutAtOccurrenceEnd", row)));
            }

            // Billing Summary of the session's week, then Generate Invoices for its participant.
            var billing = Rows(Action("ExtendedCareSessionView", "BillingSummary", new { BillingSummary = new[] { new { ExtendedCareSessionID = session } } })).Single();
            // The billing period covers the session's week, and a payment plan policy is created
            // for it.
            billing["BillingBeginDate"] = "2027-01-04";
            billing["BillingEndDate"] = "2027-01-08";
            billing["PaymentPlanPolicyID"] = Add("PaymentPlanPolicyView", "PaymentPlanPolicyID", new { Title = "Extended Care " + stamp, DefaultTerms = "Due on Receipt", CollectionCode = "None", CollectionTimeline = "None", CollectionPer = "Invoice", AllowOffline = true, Active = true });
            var summaries = Rows(Action("ExtendedCareSessionView", "BillingSummarySubView", billing));
            // 40 = 2 checked-out occurrences × 20.
            Assert.Equal(40m, Convert.ToDecimal(summaries.Single()["SumTotal"]));
            // The single summary is marked Selected and sent back under Billing, together with the
            // period and the policy.
            summaries.Single()["Selected"] = true;
            billing["Billing"] = summaries;
            Assert.True(Saved(Action("ExtendedCareSessionView", "GenerateInvoices", billing)));

            // The guardian is new to this test, so filtering the grid by OwnerID leaves just the
            // generated invoice; the tuition invoice is only created afterwards.
            var invoice = Rows(Action("InvoiceView", "GRID", new { OwnerID = guardian })).Single()["InvoiceID"];
            var record = Rows(Action("InvoiceView", "PortalView", new { InvoiceID = invoice })).Single();
            Assert.True((bool)record["ShowExtendedCareLineItems"]);
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var tuition = Add("InvoiceView", "InvoiceID", new { PersonID = guardian, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 100, Amount = 100 });
            // A plain tuition invoice for the same guardian must not show Extended Care Charges.
            Assert.False((bool)Rows(Action("InvoiceView", "PortalView", new { InvoiceID = tuition })).Single()["ShowExtendedCareLineItems"]);

            // The Extended Care Charges panel: the invoice's record and the toolbar's Show Zero Amounts, its grid sorted by Date, latest first.
            record["ShowZeroAmountLines"] = "false";
            var json = new JavaScriptSerializer();
            // ForInvoice on the join view receives the invoice's record plus the toolbar flag,
            // with the grid's Date sort carried in modifiers.
            var charges = Rows(Request("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views.InvoiceLineItemJoinView, Galsanex.Platform.Application", Command = "ForInvoice" }))
                + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(record))
                + "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(new { Start = 0, Limit = 25, Sort = new Dictionary<string, string> { { "OccuranceDate", "descending" } } }))));
            // Dates come back as the text "new Date(n)", where n is the milliseconds since the
            // Unix epoch at that day's UTC midnight.
            Func<int, string> day = d => "new Date(" + new DateTimeOffset(2027, 1, d, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds() + ")";
            // Sorted descending by date, 2027-01-06 comes before 2027-01-04.
            Assert.Equal(new[] { day(6), day(4) }, charges.Select(c => c["OccuranceDate"]));
            Assert.Equal(new[] { 20m, 20m }, charges.Select(c => Convert.ToDecimal(c["Total"])));
            // charges[1] is the 01-04 charge, so its View has to show that date.
            var view = Rows(Action("InvoiceLineItemJoinView", "View", new { InvoiceLineItemJoinID = charges[1]["InvoiceLineItemJoinID"] })).Single();
            Assert.Equal("After School " + stamp, view["ExtendedCareSessionTitle"]);
            // The formatted date follows the current culture's short date pattern, so the expected
            // value is built the same way.
            Assert.Equal(new DateTime(2027, 1, 4).ToShortDateString(), view["OccurranceDateFormated"]);
        }

        [Fact]
        public void EditPaymentScheduleShowsTheScheduledAmountDue()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var person = Add("PersonView", "PersonID", new { Firstname = "Ada", Lastname = "Due " + stamp });
            var item = Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Tuition " + stamp, AccountingTitle = "Tuition" });
            var invoice = Add("InvoiceView", "InvoiceID", new { PersonID = person, LineItemAccountingItemID = item, LineItemDescription = "Fall tuition", LineItemRate = 300, Amount = 300 });
            var schedule = Add("PaymentScheduleView", "PaymentScheduleID", new { InvoiceID = invoice, PaymentDueDate = "9/1/2030", AmountDue = 150 });

            // EDIT of the schedule row gives back its AmountDue of 150.
            var edit = Rows(Action("PaymentScheduleView", "EDIT", new { PaymentScheduleID = schedule })).Single();
            Assert.Equal(150m, Convert.ToDecimal(edit["AmountDue"]));
            // A view= request, unlike action=, returns the view's definition, including its
            // Templates dictionary.
            var templates = (Dictionary<string, object>)Request("view=" + HttpUtility.UrlEncode("{\"View\":\"Galsanex.Platform.Application.Views.PaymentScheduleView, Galsanex.Platform.Application\"}"))["Templates"];
            // AmountDueTemplate has to format AmountDue with the money helper.
            Assert.Contains("{{money AmountDue}}", (string)templates["AmountDueTemplate"]);
            Assert.Contains("TransferHeader", templates.Keys);
            Assert.Contains("MergeHeader", templates.Keys);
        }

        /// <summary>Accounting Items' grid reports the Total of all matching rows, not of the page (it said 1 here, so the pager stopped).</summary>
        [Fact]
        public void AccountingItemsGridTotalsAllMatchingRows()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            // Both items carry the stamp in their titles, so the search matches both of them.
            Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Paged A " + stamp, AccountingTitle = "Tuition" });
            Add("AccountingItemView", "AccountingItemID", new { InvoiceLineItemType = "tuition.fee", Title = "Paged B " + stamp, AccountingTitle = "Tuition" });
            var json = new JavaScriptSerializer();
            // Limit 1 asks for a single row per page; Total still has to count both matches so the
            // pager can move on.
            var page = Request("action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views.AccountingItemView, Galsanex.Platform.Application", Command = "GRID" }))
                + "&parameters={}&modifiers=" + HttpUtility.UrlEncode(json.Serialize(new { Start = 0, Limit = 1, Search = new { ALL = stamp } })));
            // Expects 1 row and a Total of 2. JavaScriptSerializer reads Total as an int, so the
            // boxed values compare equal.
            Assert.Equal(new object[] { 1, 2 }, new object[] { Rows(page).Count, page["Total"] });
        }

        /// <summary>Payment Plan Policies' timeline test bench: a quarterly timeline collects on the first day of the next quarter, so a date in March gives April 1 (it gave July 1).</summary>
        [Fact]
        public void QuarterlyTimelineCollectsOnTheNextQuartersFirstDay()
        {
            // A local function reads OutputDate from the command's Validations.Data, for the 15th
            // of the given month in 2026.
            string Next(int month) => (string)((Dictionary<string, object>)((Dictionary<string, object>)Action("PaymentPlanPolicyView", "RunTimelineMath",
                new { Year = 2026, Month = month, Day = 15, CollectionTimeline = "Quarterly" })["Validations"])["Data"])["OutputDate"];
            // February 15 and March 15 both land on April 1, June 15 on July 1, and December 15
            // rolls over to the next year's January 1.
            Assert.Equal("2026-04-01", Next(2));
            Assert.Equal("2026-04-01", Next(3));
            Assert.Equal("2026-07-01", Next(6));
            Assert.Equal("2027-01-01", Next(12));
        }

        /// <summary>The test bench's weekly timeline collects on the coming Monday: Thursday 2026-01-15 gives 2026-01-19 (it gave the date itself).</summary>
        [Fact]
        public void WeeklyTimelineCollectsOnTheComingMonday()
        {
            // Reads OutputDate for a day in January 2026; 2026-01-15 is a Thursday, and its coming
            // Monday is the 19th.
            string Next(int day) => (string)((Dictionary<string, object>)((Dictionary<string, object>)Action("PaymentPlanPolicyView", "RunTimelineMath",
                new { Year = 2026, Month = 1, Day = day, CollectionTimeline = "Weekly" })["Validations"])["Data"])["OutputDate"];
            Assert.Equal("2026-01-19", Next(15));
            // A Monday, 2026-01-19, gives itself, while Tuesday the 20th moves on to the 26th.
            Assert.Equal("2026-01-19", Next(19));
            Assert.Equal("2026-01-26", Next(20));
        }
    }
}
