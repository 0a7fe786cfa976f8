/*
 * Drives donation and lead screens end to end. Each test builds JSON action requests, runs them
 * through the handler class that web.config maps to GalsanexFramework.ashx, and reads the JSON
 * reply as dictionaries. Action asserts that no reply carries a FailureMessage, so any handler
 * failure fails the test at that call. Add opens a server-filled blank record, overlays chosen
 * fields and saves it. Most tests then read their rows back by filtering on a Ticks stamp, so they
 * can share one database with earlier runs. The static constructor must run before any request is
 * built, since SimpleWorkerRequest depends on the application paths it sets.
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
    /// The admin's donation and lead setup screens whose lists call members the views name by
    /// string (Completed Donation Payments, Renewable Pledges, Donor Profile Merge, the base Lead
    /// Workflow Configuration screen's save), each an action request to the handler that Galsanex.Platform.Web's web.config registers for GalsanexFramework.ashx,
    /// signed in as the administrator, on the replacement for SQL Server that .ci/run starts.
    /// </summary>
    public class DonationScreenTests
    {
        static DonationScreenTests()
        {
            // System.Web reads these AppDomain values as the application's physical and virtual
            // roots. Without them, a worker request cannot be created outside a host.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>The handler type web.config names for the path (its system.web/httpHandlers entry).</summary>
        static IHttpHandler SiteHandler(string path)
        {
            // Walks up from the output folder until it finds a folder holding
            // Galsanex.Platform.Web/web.config. If the walk passes the drive root, dir becomes
            // null and the next FullName access throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config")))
                dir = dir.Parent;
            var config = XDocument.Load(Path.Combine(dir.FullName, "Galsanex.Platform.Web", "web.config"));
            // Single throws when no httpHandlers add entry has this path, or when more than one
            // does.
            var entry = config.Root.Element("system.web").Element("httpHandlers").Elements("add").Single(e => (string)e.Attribute("path") == path);
            // With throwOnError set to true, a type name that cannot be loaded throws instead of
            // returning null. A new handler instance is made on every call.
            return (IHttpHandler)Activator.CreateInstance(Type.GetType((string)entry.Attribute("type"), true));
        }

        static Dictionary<string, object> Action(string view, string command, object parameters, object modifiers = null)
        {
            var json = new JavaScriptSerializer();
            // The short view name is turned into a CLR type name, so a nested view given as
            // "DonorProfileView+MergeView" names the nested class. The modifiers part (paging,
            // column filters, search) is added only when modifiers is not null.
            var query = "action=" + HttpUtility.UrlEncode(json.Serialize(new { View = "Galsanex.Platform.Application.Views." + view + ", Galsanex.Platform.Application", Command = command }))
                      + "&parameters=" + HttpUtility.UrlEncode(json.Serialize(parameters))
                      + (modifiers == null ? "" : "&modifiers=" + HttpUtility.UrlEncode(json.Serialize(modifiers)));
            // A worker request, so the request has the address that a donation's activity log keeps.
            var output = new StringWriter();
            var context = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("GalsanexFramework.ashx", query, output));
            context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
            HttpContext.Current = context;
            // Flush pushes the buffered response through the worker request into output. Without
            // it, the StringWriter could still be empty when it is parsed.
            try { SiteHandler("GalsanexFramework.ashx").ProcessRequest(context); context.Response.Flush(); }
            finally { HttpContext.Current = null; }
            // The whole reply must be one JSON object. The assertion message carries the raw text,
            // so a failing call shows what the handler returned.
            var result = json.Deserialize<Dictionary<string, object>>(output.ToString());
            Assert.False(result.ContainsKey("FailureMessage"), output.ToString());
            return result;
        }

        static List<Dictionary<string, object>> Rows(Dictionary<string, object> result)
        {
            // Reads the reply's List as rows. A reply without List throws KeyNotFoundException,
            // and an element that is not an object throws on the cast.
            return ((System.Collections.IEnumerable)result["List"]).Cast<Dictionary<string, object>>().ToList();
        }

        static Dictionary<string, object> Validations(Dictionary<string, object> result)
        {
            return (Dictionary<string, object>)result["Validations"];
        }

        /// <summary>A new record of the view, filled and saved with the given command; its key.</summary>
        static string Add(string view, string key, object fill, string command = "SAVENEWANDCLOSE", object open = null)
        {
            // A blank record comes from NEW with no parameters. When open is given, it comes from
            // MAIN with those parameters instead, for example a parent donor. Only the first row
            // is used.
            var record = Rows(Action(view, open == null ? "NEW" : "MAIN", open ?? new { })).First();
            var json = new JavaScriptSerializer();
            // The round trip through the serializer turns the anonymous fill object into a
            // dictionary. Nested objects such as PaymentOptions arrive as dictionaries too, and
            // each top-level field overwrites the record's value.
            foreach (var field in json.Deserialize<Dictionary<string, object>>(json.Serialize(fill)))
                record[field.Key] = field.Value;
            var result = Action(view, command, record);
            Assert.True((bool)Validations(result)["WasSuccessful"], json.Serialize(result));
            // The key is read from the record that was sent. It must therefore already be set in
            // the row returned by NEW or MAIN; a key made only by the save would not appear here.
            return (string)record[key];
        }

        static string Donor(string lastname)
        {
            // Every donor is a person named Mary with the given last name. Lists show that person
            // as "lastname, Mary", which is how the tests below find their own rows.
            return Add("PersonView", "PersonID", new { Firstname = "Mary", Lastname = lastname });
        }

        [Fact]
        public void ACheckGiftIsAmongTheCompletedDonationPayments()
        {
            // The tick count makes names unique to this run, so the Single lookups below match
            // only rows this test created.
            var stamp = DateTime.Now.Ticks.ToString();
            Add("DonationAdminNewView", "DonationID", new
            {
                Amount = 250, OneTimeAmount = 250, GivingName = "Mary " + stamp,
                PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "1842", NameOnCheck = "Mary " + stamp }
            }, "SAVE", new { ParentID = Donor(stamp), ParentSystemClassID = 10 });

            // Single fails if the Gift list has no payment for this donor, or more than one.
            var payment = Rows(Action("DonationPaymentsView", "FORDONATIONS", new { DonationType = "Gift" })).Single(x => (string)x["DonorTitle"] == stamp + ", Mary");
            Assert.Equal("Check", payment["PaymentType"]);
            Assert.Equal(250m, Convert.ToDecimal(payment["Amount"]));
        }

        [Fact]
        public void AGiftsValueReceivedDateOpensAsEnteredInTheClientsTimeZone()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            // Sets a client time zone setting for this test only. The finally block clears it even
            // when an assertion fails, so other tests do not run under it.
            Galsanex.Tests.Platform.Settings.TestSettingStore.Stored = new Dictionary<string, string> { { "CLIENT/dates.timezone", "America/Chicago" } };
            try
            {
                var donor = Donor(stamp);
                Add("DonationAdminNewView", "DonationID", new
                {
                    Amount = 60, OneTimeAmount = 60, GivingName = "Mary " + stamp, ValueReceived = 5, ValueReceivedDate = "2026-12-14T00:00:00",
                    PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "1846", NameOnCheck = "Mary " + stamp }
                }, "SAVE", new { ParentID = donor, ParentSystemClassID = 10 });

                var donation = Rows(Action("DonationView", "FORDONOR", new { ParentID = donor, ParentSystemClassID = 10 })).Single()["DonationID"];
                // A value received date entered at midnight must reopen as the same calendar day
                // in month/day/year form. It must not shift a day when the client time zone is
                // applied.
                Assert.Equal("12/14/2026", Rows(Action("DonationAdminEditView", "MAIN", new { DonationID = donation })).Single()["ValueReceivedDate"]);
            }
            finally { Galsanex.Tests.Platform.Settings.TestSettingStore.Stored = null; }
        }

        [Fact]
        public void AGiftIsOnItsDonorsTabAndTheGreetingsListOpens()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var donor = Donor(stamp);
            Add("DonationAdminNewView", "DonationID", new
            {
                Amount = 75, OneTimeAmount = 75, GivingName = "Mary " + stamp,
                PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "1844", NameOnCheck = "Mary " + stamp }
            }, "SAVE", new { ParentID = donor, ParentSystemClassID = 10 });

            Assert.Equal(75m, Convert.ToDecimal(Rows(Action("DonationView", "FORDONOR", new { ParentID = donor, ParentSystemClassID = 10 })).Single()["Amount"]));
            // Rows throws if the reply has no List, so this checks that the greetings command
            // answers with a list at all.
            Assert.NotNull(Rows(Action("DonationUtilityView", "SETDONORPROFILEGREETINGS", new { })));
        }

        [Fact]
        public void AnInKindGiftsPaymentDescriptionSaysNoPaymentsWereMade()
        {
            // An in-kind gift has no invoice.
            var stamp = DateTime.Now.Ticks.ToString();
            var donor = Donor(stamp);
            Add("DonationAdminNewView", "DonationID", new
            {
                GiveOption = "InKind", Amount = 40, OneTimeAmount = 40, GivingName = "Mary " + stamp, InKindDescription = "Books", InKindFairMarketValue = 40,
                PaymentOptions = new { PaymentMode = "Offline" }
            }, "SAVE", new { ParentID = donor, ParentSystemClassID = 10 });

            var gift = Rows(Action("DonationView", "FORDONOR", new { ParentID = donor, ParentSystemClassID = 10 })).Single();
            // Asks the application for the payment description directly, using the key read back
            // from the donor's list, rather than through a request.
            Assert.Equal("No complete payments have been made for this gift yet.", Galsanex.Platform.Application.Donation.App.GetGiftPaymentDescription(new Guid((string)gift["DonationID"])));
        }

        [Fact]
        public void AnInKindGiftIsStoredWithItsFinalValue()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var donor = Donor(stamp);
            // The perceived value is 60 and the fair market value is 55, but the stored Amount
            // must be the 50 entered in Amount.
            Add("DonationAdminNewView", "DonationID", new
            {
                GiveOption = "InKind", GivingName = "Mary " + stamp, InKindDescription = "Books", InKindPerceivedValue = 60, InKindFairMarketValue = 55, Amount = 50,
                PaymentOptions = new { PaymentMode = "Offline" }
            }, "SAVE", new { ParentID = donor, ParentSystemClassID = 10 });
            Assert.Equal(50m, Convert.ToDecimal(Rows(Action("DonationView", "FORDONOR", new { ParentID = donor, ParentSystemClassID = 10 })).Single()["Amount"]));
        }

        [Fact]
        public void ARecurringGiftPaidIdenticallyByCheckKeepsTheAnswerAndShowsItsPayment()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var donor = Donor(stamp);
            Add("DonationAdminNewView", "DonationID", new
            {
                GiveOption = "Recur", Amount = 25, GivingName = "Mary " + stamp, RecurType = "Periodic", RecurEveryCount = 1, RecurEveryInterval = "Monthly", RecurGiftPaymentScheduleChoice = "True",
                PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check" }
            }, "SAVE", new { ParentID = donor, ParentSystemClassID = 10 });
            // The recurring template is found through the grid by a guid column filter on
            // ParentID. Single relies on this donor being new and having exactly one template.
            var recur = Rows(Action("DonationRecurTemplateView", "GRID", new { }, new { Start = 0, Limit = 25, ColumnFilters = new[] { new { PropertyName = "ParentID", Type = "guid", Value = donor } } })).Single()["DonationRecurTemplateID"];

            // Edit Recurring Gift's Recurring Gift Information.
            var status = Rows(Action("DonationRecurTemplateView", "STATUS", new { DonationRecurTemplateID = recur })).Single();
            // Assert.Equal compares against the boxed JSON value, so the reply must hold the
            // boolean true, not a string.
            Assert.Equal(true, status["AutomaticExternalPayments"]);
            Assert.Contains("Paid by Check.", (string)status["PaymentDescription"]);
        }

        [Fact]
        public void ARenewablePledgeAndTwoProfilesOfOneGivingNameAreListed()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            // The pledge totals 1200 over a year of monthly installments, with 100 paid now by
            // check. The remaining open pledge is what the next lookup finds.
            Add("DonationAdminNewView", "DonationID", new
            {
                Amount = 1200, OneTimeAmount = 1200, GivingName = "Mary " + stamp, GiveOption = "Once", GiveOncePaymentScheduleChoice = "PaySomeNowAndInstallmentsOffline",
                PledgeScheduleType = "Periodic", PledgeEveryCount = 1, PledgeEveryInterval = "MONTH", PledgeForCount = 1, PledgeForInterval = "YEAR", PledgeStartDate = "2026-12-13",
                MakeInitialPayment = true, PledgeInitialPaymentAmount = 100,
                PaymentOptions = new { PaymentMode = "Offline", OfflinePaymentType = "Check", CheckNumber = "1843", NameOnCheck = "Mary " + stamp }
            }, "SAVE", new { ParentID = Donor(stamp), ParentSystemClassID = 10 });
            var pledge = (string)Rows(Action("DonationPaymentsView", "FORDONATIONS", new { DonationType = "Open Pledge" })).Single(x => (string)x["DonorTitle"] == stamp + ", Mary")["DonationID"];
            var donation = Rows(Action("DonationView", "EDIT", new { DonationID = pledge })).Single();
            // The donation is read back with EDIT, marked Renewable, and saved whole. Fields the
            // form returned are sent back unchanged.
            donation["Renewable"] = true;
            Assert.True((bool)Validations(Action("DonationView", "SAVE", donation))["WasSuccessful"]);
            Assert.Contains(Rows(Action("DonationView", "RENEWABLEPLEDGES", new { })), x => (string)x["DonationID"] == pledge);

            var first = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "The " + stamp + " Family" });
            var second = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "The " + stamp + " Family" });
            // Both donor profiles carry the same giving name. The duplicates list must contain a
            // pair whose left and right keys are both among the two keys just created.
            Assert.Contains(Rows(Action("DonorProfileView", "DUPLICATES", new { })), x => new[] { first, second }.Contains((string)x["LeftDonorProfileID"]) && new[] { first, second }.Contains((string)x["RightDonorProfileID"]));
        }

        [Fact]
        public void SkipNextInstallmentAnsweredYesRemovesAnUnpaidInstallment()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var donor = Donor(stamp);
            Add("DonationAdminNewView", "DonationID", new
            {
                GiveOption = "Recur", Amount = 50, GivingName = "Mary " + stamp, RecurGiftPaymentScheduleChoice = "False", PaymentOptions = new { PaymentMode = "Offline" }
            }, "SAVE", new { ParentID = donor, ParentSystemClassID = 10 });
            var recur = Rows(Action("DonationRecurTemplateView", "GRID", new { }, new { Start = 0, Limit = 25, ColumnFilters = new[] { new { PropertyName = "ParentID", Type = "guid", Value = donor } } })).Single()["DonationRecurTemplateID"];
            // The schedule dates are sorted before and after the skip. With three installments A
            // before B before C, a confirmed SkipNext must leave exactly B and C.
            var installments = Rows(Action("DonationRecurTemplateScheduleView", "FORDONATIONRECURTEMPLATE", new { DonationRecurTemplateID = recur })).Select(x => (string)x["ScheduleDate"]).OrderBy(x => x).ToList();

            Assert.True((bool)Validations(Action("DonationRecurTemplateView", "SkipNext", new { DonationRecurTemplateID = recur, Confirmed = true }))["WasSuccessful"]);
            Assert.Equal(installments.Skip(1), Rows(Action("DonationRecurTemplateScheduleView", "FORDONATIONRECURTEMPLATE", new { DonationRecurTemplateID = recur })).Select(x => (string)x["ScheduleDate"]).OrderBy(x => x));
        }

        [Fact]
        public void TheDonorInformationOfAPaymentNamesTheDonorProfile()
        {
            // The Donor Information that Enter payment for next installment (and New Donation's DONORPROFILEINFO) shows for the gift's profile.
            var stamp = DateTime.Now.Ticks.ToString();
            // The condensed read-only info must title the profile with the giving name it was
            // saved with.
            var profile = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "The " + stamp + " Family" });
            Assert.Equal("The " + stamp + " Family", Rows(Action("DonationAdminNewView", "DonorProfileInfoReadOnlyCondensed", new { DonorProfileID = profile })).Single()["DonorProfileTitle"]);
        }

        [Fact]
        public void AConfirmedDeleteOfAMergesShellsDeletesTheProfileAndThePerson()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var left = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "The " + stamp + " Family" });
            var right = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "The " + stamp + " Family" });
            // Each pass calls Donor again, so the two profiles get two different people who share
            // the stamp as last name.
            foreach (var profile in new[] { left, right })
                Action("DonorProfileJoinView+ParentFinderView", "SELECT", new { PrimaryKeyID = profile, ParentID = Donor(stamp), ParentSystemClassID = 10 });
            // STEPONE returns a merge row for deleting left and keeping right. That same row,
            // unchanged, is what MERGE and STEPTWO receive.
            var merge = Rows(Action("DonorProfileView+MergeView", "STEPONE", new { DeleteDonorProfileID = left, KeepDonorProfileID = right })).Single();
            Assert.True((bool)Validations(Action("DonorProfileView+MergeView", "MERGE", merge))["WasSuccessful"]);

            // The review's two shell buttons, answered Yes.
            var review = Rows(Action("DonorProfileView+MergeView", "STEPTWO", merge)).Single();
            // Setting Confirmed stands for the Yes answer. Both delete commands receive the same
            // confirmed review row.
            review["Confirmed"] = true;
            var json = new JavaScriptSerializer();
            // The whole reply is serialized so the message can be found wherever the handler
            // places it. The profile shows as "Mary stamp" and the person as "stamp, Mary".
            Assert.Contains("Donor Profile Deleted Mary " + stamp, json.Serialize(Action("DonorProfileView+MergeView", "DELETEPROFILENOCLOSE", review)));
            Assert.Contains("Person Deleted " + stamp + ", Mary", json.Serialize(Action("DonorProfileView+MergeView", "DELETEPERSONNOCLOSE", review)));
        }

        /// <summary>A donor profile's Add Existing picker, opened with no ParentID, lists the people it may add (the search failed).</summary>
        [Fact]
        public void AddExistingMemberListsPeopleWhenOpenedWithNoParentID()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var donor = Donor(stamp);
            // The picker gets no parameters at all. The stamp is sent only as the ALL search
            // modifier, and the results must include the donor just created.
            var found = Rows(Action("DonorProfileJoinView+ParentFinderView", "FIND", new { }, new { Start = 0, Limit = 25, Search = new Dictionary<string, object> { { "ALL", stamp } } }));
            Assert.Contains(found, x => (string)x["ParentID"] == donor);
        }

        [Fact]
        public void AMemberWhoMayBeSolicitedShowsCanSolicit()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var profile = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "Profile " + stamp });
            Action("DonorProfileJoinView+ParentFinderView", "SELECT", new { PrimaryKeyID = profile, ParentID = Donor(stamp), ParentSystemClassID = 10 });
            // The profile has exactly one member, so Single returns that join row. CanSolicit must
            // be the boolean true.
            Assert.Equal(true, Rows(Action("DonorProfileJoinView", "FORDONORPROFILE", new { DonorProfileID = profile })).Single()["CanSolicit"]);
        }

        [Fact]
        public void AddingAMemberRecalculatesTheInitialGivingName()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var profile = Add("DonorProfileView", "DonorProfileID", new { CalculatedGivingName = "Profile " + stamp });
            Action("DonorProfileJoinView+ParentFinderView", "SELECT", new { PrimaryKeyID = profile, ParentID = Donor(stamp), ParentSystemClassID = 10 });
            // The profile was saved with CalculatedGivingName "Profile stamp". After the member
            // joins, ActualGivingName must be built from the person instead, as "Mary stamp".
            Assert.Equal("Mary " + stamp, Rows(Action("DonorProfileView", "EDIT", new { DonorProfileID = profile })).Single()["ActualGivingName"]);
        }

        [Fact]
        public void TheThankYousOpenByTheirCompletionStatus()
        {
            // The client sends the By Completion Status pick list's InitialValue as a column filter of the type of Complete in the view's DataFields.
            var type = Galsanex.Common.Admin.Views.ViewConfiguration.CreateInstance("Galsanex.Platform.Application.Views.ThankYouView, Galsanex.Platform.Application").GetDataFields()["Complete"].Type;
            // Passes only if the grid answers with a List when filtered to thank-yous that are not
            // complete.
            Assert.True(Action("ThankYouView", "GRID", new { Complete = "false" }, new { Start = 0, Limit = 25, ColumnFilters = new[] { new { PropertyName = "Complete", Type = type.ToString().ToLower(), Value = "false" } } }).ContainsKey("List"));
        }

        [Fact]
        public void AWorkflowConfigurationSavedOnTheBaseScreenHasTheActivePhases()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            // The phase is created active and before the workflow, so it must already be among the
            // phases the new workflow reads back.
            var phase = Add("LeadPhaseView", "LeadPhaseID", new { Title = "Interview " + stamp, Code = "interview", Order = 3, Active = true });
            var workflow = Add("LeadWorkflowConfigurationView", "LeadWorkflowConfigurationID", new { Title = "Admissions " + stamp });

            var read = Rows(Action("LeadWorkflowConfigurationView", "EDIT", new { LeadWorkflowConfigurationID = workflow })).Single();
            Assert.Contains(((System.Collections.IEnumerable)read["Phases"]).Cast<Dictionary<string, object>>(), x => (string)x["LeadPhaseID"] == phase);
        }

        /// <summary>Edit Donation Template > Giving Levels > New: the level saved from the template's tab is listed under that template
        /// (its new form carried no DonationTemplateID, so the level lost its template).</summary>
        [Fact]
        public void AGivingLevelAddedOnItsTemplatesTabIsListedUnderTheTemplate()
        {
            var stamp = DateTime.Now.Ticks.ToString();
            var template = Add("DonationTemplateView", "DonationTemplateID", new { Title = "Annual Fund " + stamp });
            // The new form comes from the template's own command, so the blank record is expected
            // to carry the template key. Only the title, amount and order are set on top of it.
            var record = Rows(Action("DonationTemplateGivingLevelView", "NEWFORDONATIONTEMPLATE", new { DonationTemplateID = template })).Single();
            record["Title"] = "Friend " + stamp; record["Amount"] = 100; record["Order"] = 1;
            Assert.True((bool)Validations(Action("DonationTemplateGivingLevelView", "SAVENEWANDCLOSE", record))["WasSuccessful"]);

            // Single requires the new template to list exactly this one level.
            var level = Rows(Action("DonationTemplateGivingLevelView", "FORDONATIONTEMPLATE", new { DonationTemplateID = template })).Single();
            Assert.Equal("Friend " + stamp, level["Title"]);
        }

        /// <summary>Donations > Funds: the grid's Goal Amount column is bound to the fund's GoalAmount.</summary>
        [Fact]
        public void TheFundsGridShowsEachFundsGoalAmount()
        {
            // Calls the view's column setup directly with null instead of sending a request. It
            // must yield a column bound to GoalAmount.
            Assert.Contains(new Galsanex.Platform.Application.Views.FundView().AdjustGridColumns(null), c => c.PropertyName == "GoalAmount");
        }
    }
}
