/*
 * Turns stored donations into the admin-facing AdminDonationShape and prefills new shapes. For an
 * existing donation it loads the donation, its donor profile and invoice, copies the plain fields,
 * and builds a payment-method phrase. It then picks exactly one descriptive branch (recurring
 * installment, in-kind, or one-time gift and pledge types), which writes HTML-bearing description
 * strings that reuse that phrase. New shapes are either blank or seeded from a recurring-gift
 * template, with related titles looked up by ID. Pledge helpers turn an every/for interval pair
 * into an occurrence count or a total amount.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, Data.tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
        
        #region Application Logic

        public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Donation.Full, Guid, Donation.App>
        {

            /// <summary>
            /// Builds the shape in a fixed order: field copy, gift-matching text, payment-method
            /// phrase, then one type-specific branch, and finally the solicitor name. The later
            /// steps read values written by earlier ones, such as OverrideDonatedOnDate,
            /// PledgeDescription and onlinepaymentInfo, so reordering them changes the output.
            /// </summary>
            public static AdminDonationShape GetExistingDonationAsAdminShape(Guid DonationID)
            {
                AdminDonationShape dshape = new AdminDonationShape();
                var don = GetFull(DonationID);
                var donor = DonorProfile.App.GetFull(don.DonorProfileID);

                // The invoice is fetched only when the donation has one. hasApurPayment is true
                // only when that invoice carries an AutoPaymentInformationID, and it is read only
                // in the Open Pledge branch that has no active subscriptions.
                var invoice = don.InvoiceID != null ? Invoice.App.GetFull(don.InvoiceID.Value) : null;
                var hasApurPayment = invoice != null ? (invoice.AutoPaymentInformationID != null) : false;

                dshape.DonationID = don.DonationID;
                dshape.DonationType = don.DonationType;
                dshape.DonorProfileID = don.DonorProfileID;
                dshape.OverrideDonatedOnDate = don.DonatedOn;
                dshape.ParentID = don.ParentID;
                dshape.ParentTitle = don.SearchName;
                dshape.ParentSystemClassID = don.ParentSystemClassID;
                dshape.ParentSystemClassTitle = don.ParentSystemClassTitle;
                dshape.DonorProfileTitle = don.DonorProfileTitle;
                dshape.InvoiceID = don.InvoiceID;
                dshape.GivingName = don.GivingName;
                // Address, email and phone titles come from the donor profile's "Actual" values,
                // not from the donation record.
                dshape.AddressTitle = donor.ActualAddressTitle;
                dshape.EmailAddressTitle = donor.ActualEmailAddressTitle;
                dshape.PhoneNumberTitle = donor.ActualPhoneNumberTitle;
                dshape.MetaDataGroupID = don.MetaDataGroupID;
                dshape.DonationCampaignID = don.DonationCampaignID;
                dshape.DonationCampaignTitle = don.DonationCampaignTitle;
                dshape.DonationAppealID = don.DonationAppealID;
                dshape.FundID = don.FundID;
                dshape.InHonorOf = don.InHonorOf;
                dshape.InMemoryOf = don.InMemoryOf;
                dshape.Note = don.Note;
                dshape.PersonalizedNote = don.PersonalizedNote;
                dshape.DonorsNote = don.DonorsNote;
                dshape.SolicitorPersonID = don.SolicitorPersonID;
                dshape.InKindDescription = don.InKindDescription;
                dshape.InKindFairMarketValue = don.InKindFairMarketValue;
                dshape.InKindPerceivedValue = don.InKindPerceivedValue;
                dshape.InKind = don.InKind;
                dshape.Amount = don.Amount;
                // A null AmountPaid counts as 0. For example, Amount 100 with AmountPaid null
                // gives paid 0 and remaining 100, and paid 40 gives remaining 60. Nothing clamps
                // the result, so a payment of 120 gives -20.
                dshape.AmountPaid = don.AmountPaid ?? 0M;
                dshape.AmountRemaining = don.Amount - (don.AmountPaid ?? 0M);
                dshape.DonateAnonymously = don.Anonymous;
                dshape.TrackingData = don.TrackingData;
                dshape.SendInitialThankYou = don.SendInitialThankYou;
                dshape.InitialThankYouTitle = don.InitialThankYouTitle;
                dshape.SendPledgeCompleteThankYou = don.SendPledgeCompleteThankYou;
                dshape.PledgeCompleteThankYouTitle = don.PledgeCompleteThankYouTitle;
                dshape.SendYearEndThankYou = don.SendYearEndThankYou;
                dshape.YearEndThankYouTitle = don.YearEndThankYouTitle;
                dshape.SendRecurringGiftThankYou = don.SendRecurringGiftThankYou;
                dshape.RecurringGiftThankYouTitle = don.RecurringGiftThankYouTitle;
                dshape.PledgeCompletePercent = don.PercentComplete ?? 0;
                // Starts false. Only the final else branch sets it to true, and the "Gift" case
                // sets it back to false, so it ends true only for the other non-recurring,
                // non-in-kind types.
                dshape.ShowPaymentInfo = false;

                string descr = "";
                string status = "";
                // Both values are out parameters, so whatever GetNiceGiftMatchingInformation
                // assigns replaces the empty initial strings.
                GetNiceGiftMatchingInformation(don, out descr, out status);
                dshape.GiftMatchingDescription = descr;
                dshape.GiftMatchingStatus = status;

                dshape.GiftMatchingName = don.GiftMatchingName;
                // Prefers MatchingGiftDonationID and falls back to OtherMatchingGiftDonationID
                // only when the first is null.
                dshape.UseMatchingGiftDonationID = don.MatchingGiftDonationID != null ? don.MatchingGiftDonationID : don.OtherMatchingGiftDonationID;

                dshape.Created = don.Created;
                dshape.CreatedBy = don.CreatedBy;
                dshape.Modified = don.Modified;
                dshape.ModifiedBy = don.ModifiedBy;
                dshape.ValueReceived = don.ValueReceived;
                // A set date is rendered as a short date in the current culture. Otherwise the
                // donated-on value copied into OverrideDonatedOnDate above is reused.
                dshape.ValueReceivedDate = don.ValueReceivedDate != null ? string.Format("{0:d}", don.ValueReceivedDate.Value) : dshape.OverrideDonatedOnDate;
                dshape.ValueReceivedDescription = don.ValueReceivedDescription;

                // Computed only when both values are present. For example, Amount 500 with
                // ValueReceived 75 gives 425. If either value is null, TaxDeductibleAmount keeps
                // whatever the shape already held.
                if (dshape.ValueReceived != null && dshape.Amount != null)
                {
                    dshape.TaxDeductibleAmount = dshape.Amount - dshape.ValueReceived;
                }


                // Built before the type branches because the Gift and Open Pledge branches format
                // it into their descriptions. It stays empty when no case below matches.
                string onlinepaymentInfo = "";

                // For online payments...
                if (!string.IsNullOrEmpty(don.OnlinePaymentType))
                {
                    // Only "Credit Card" and "eCheck" produce text. Any other online type sets the
                    // phrase to null, which string.Format later renders as empty.
                    onlinepaymentInfo = don.OnlinePaymentType == "Credit Card" ?
                                string.Format("Credit Card for {0} ending in {1}", don.CreditCardNameOnCard, don.CreditCardLastFour) :
                            don.OnlinePaymentType == "eCheck" ?
                                string.Format("eCheck on {0} account for {1}", don.eCheckTypeOfAccount, don.eCheckNameOnAccount) : null;
                }
                // ... if not online (offline without an invoice), just figure out a way to display the info
                else if (don.InvoiceID != null)
                {
                    // Reached only for donations with no online payment type but with an invoice.
                    // The invoice's initial payment decides which payment-type record is read, and
                    // if there is no initial payment the phrase stays empty.
                    var initialPymt = Invoice.App.GetInitialPaymentFor(don.InvoiceID.Value);
                    if (initialPymt != null)
                    {
                        if (initialPymt.PaymentType == "Check")
                        {
                            // Uses the first row returned for the payment. If there are no rows,
                            // the phrase stays empty.
                            var check = PaymentTypeCheck.App.GetByPaymentID(initialPymt.PaymentID).PagedData.FirstOrDefault();
                            if (check != null)
                            {
                                onlinepaymentInfo = string.Format("Check from {0}", check.NameOnCheck);
                            }
                        }
                        else if (initialPymt.PaymentType == "Credit Card")
                        {
                            var cred = PaymentTypeCreditCard.App.GetByPaymentID(initialPymt.PaymentID).PagedData.FirstOrDefault();
                            if (cred != null)
                            {
                                onlinepaymentInfo = string.Format("Offline Credit Card for {0} ending in {1}", cred.NameOnCard, cred.LastFour);
                            }
                        }
                        else if (initialPymt.PaymentType == "Cash")
                        {
                            var cash = PaymentTypeCash.App.GetByPaymentID(initialPymt.PaymentID).PagedData.FirstOrDefault();
                            if (cash != null)
                            {
                                onlinepaymentInfo = string.Format("Cash from {0}", cash.GivenByName);
                            }
                        }
                        else if (initialPymt.PaymentType == "Other")
                        {
                            // This type has no detail record to read, so a fixed phrase is used.
                            onlinepaymentInfo = "Other payment type";
                        }
                    }
                }

                // Both a template ID and the type "Recur Gift" are required. A donation that has a
                // template but a different type falls through to the in-kind or one-time checks.
                if (don.DonationRecurTemplateID != null && don.DonationType == "Recur Gift")
                {
                    dshape.GiveOption = "Recur";

                    var templ = DonationRecurTemplate.App.GetFull(don.DonationRecurTemplateID.Value);
                    var amtDesc = DonationRecurTemplate.App.GetPaymentDescription(templ);
                    var dcadDesc = DonationRecurTemplate.App.GetRecurDescription(templ);

                    // C2 formats the amount as currency with two decimals in the current culture,
                    // so 25 becomes "$25.00" under en-US.
                    dshape.TypeDescription = string.Format("Recur Gift Installment of {0:C2}", don.Amount);
                    dshape.TypeSubDescription = "from recurring gift: " + dcadDesc;
                    dshape.PaymentDescription = amtDesc;

                    dshape.DonationRecurTemplateID = don.DonationRecurTemplateID;
                    // Set unconditionally for recurring installments, without checking any
                    // subscription.
                    dshape.HasAutomaticPayments = true;
                }
                else if (don.InKind)
                {
                    dshape.GiveOption = "InKind";

                    dshape.TypeDescription = "In-Kind Gift";

                    string descTitle = don.InKindDescription;
                    // Missing in-kind values are replaced by an italic HTML placeholder, because
                    // the result is inserted into markup.
                    if (string.IsNullOrEmpty(descTitle)) descTitle = "<i>Not Entered.</i>";

                    string perceivedValue = don.InKindPerceivedValue == null ? "<i>Not Entered.</i>" : string.Format("{0:C2}", don.InKindPerceivedValue);
                    string fairMktValue = don.InKindFairMarketValue == null ? "<i>Not Entered.</i>" : string.Format("{0:C2}", don.InKindFairMarketValue);

                    // The placeholders are out of order: {3} (the description) comes first. The
                    // "Final Value" is don.Amount, not either of the two in-kind estimates.
                    dshape.PaymentDescription = string.Format("<p>{3}</p><hr/><p>Donor's Perceived Value: {0}<br/>Fair Market Value: {1}<br/>Final Value: <b>{2:C2}</b></p>",
                                                    perceivedValue, fairMktValue, don.Amount, descTitle);

                }
                else
                {
                    dshape.ShowPaymentInfo = true;

                    dshape.GiveOption = "Once";
                    // One-time gift: TypeDescription states the amount, and a paid-in-full line is
                    // added only when the invoice has applied payments.
                    if (don.DonationType == "Gift")
                    {
                        dshape.GiveOncePaymentScheduleChoice = "PayNow";

                        dshape.TypeDescription = string.Format("One-time Gift of {0:C2}", don.Amount);
                        if (don.InvoiceID != null)
                        {
                            var initialPaymentAppliedToInvoice = PaymentAppliedToInvoice.App.GetByInvoiceID(don.InvoiceID.Value).PagedData;
                            if (initialPaymentAppliedToInvoice != null && initialPaymentAppliedToInvoice.Count > 0)
                            {
                                // Descending by PaymentDate, so the row picked is the most recent
                                // payment, despite the variable name.
                                var initialPayment = initialPaymentAppliedToInvoice.OrderByDescending(x => x.PaymentDate).FirstOrDefault();
                                // Receives the raw PaymentDate value. Only PaymentDescription
                                // converts it to a short date.
                                dshape.LastPaymentMadeDescription = initialPayment.PaymentDate;
                                dshape.PaymentDescription = string.Format("Paid in full on {0:d} using {1}", initialPayment.PaymentDate.ToDateTimeNullable(), onlinepaymentInfo);
                            }
                        }

                        // Reset so a fully paid one-time gift shows no payment controls,
                        // overriding the true set at the start of this branch.
                        dshape.ShowPaymentInfo = false;

                    }
                    else if (don.DonationType == "Completed Pledge")
                    {
                        dshape.TypeDescription = string.Format("Completed Pledge for {0:C2}", don.Amount);

                        dshape.CompletedPledge = true;

                        // The schedule start is the first payment schedule row as returned. If
                        // there is no invoice or no schedule, the donated-on value is used
                        // instead.
                        var paysch = invoice != null ? PaymentSchedule.App.GetByInvoiceID(invoice.InvoiceID).PagedData : null;
                        var first = paysch != null && paysch.Count > 0 ? paysch[0] : null;
                        var beginOn = first == null ? don.DonatedOn : first.PaymentDueDate;

                        // A non-empty DaysOfMonth selects the "DaysOfMonth" schedule, and anything
                        // else is "Periodic". Null every/for counts are passed as 0.
                        dshape.PledgeDescription = GetPledgeDescription(beginOn.ToDateTime(),
                                                        !string.IsNullOrEmpty(don.DaysOfMonth) ? "DaysOfMonth" : "Periodic",
                                                        don.PledgeEveryInterval, don.PledgeEveryCount.GetValueOrDefault(),
                                                        don.PledgeForInterval, don.PledgeForCount.GetValueOrDefault(), don.DaysOfMonth);

                        if (don.InvoiceID != null)
                        {
                            var initialPaymentAppliedToInvoice = PaymentAppliedToInvoice.App.GetByInvoiceID(don.InvoiceID.Value).PagedData;
                            if (initialPaymentAppliedToInvoice != null && initialPaymentAppliedToInvoice.Count > 0)
                            {
                                // Takes the latest PaymentDate, with the latest Created as the
                                // tie-breaker, so two payments logged for the same date resolve to
                                // the one entered last.
                                var lastPayment = initialPaymentAppliedToInvoice
                                    .OrderByDescending(x => x.PaymentDate)
                                    .ThenByDescending(x => x.Created)
                                    .FirstOrDefault();

                                // Despite its name, this holds the client's current time formatted
                                // by ToProperString.
                                var tomorrow = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                                // This is a text comparison, so it orders dates correctly only
                                // when both strings share the same sortable format. A stored
                                // PaymentDate later than the current client time reads "scheduled
                                // for", and otherwise "was made on".
                                var isFuture = string.Compare(lastPayment.PaymentDate, tomorrow) > 0;

                                // Appends to the schedule text from GetPledgeDescription. Argument
                                // {3} (the verb phrase) is placed before {2} (the date).
                                dshape.PledgeDescription = string.Format("{0}.<br/>Final payment of {1:C2} {3} {2:d}.", dshape.PledgeDescription, lastPayment.Amount, lastPayment.PaymentDate.ToDateTimeNullable(), isFuture ? "scheduled for" : "was made on");
                            }
                        }

                        dshape.PledgeLogs = DonationPledgeLog.App.GetCurratedList(don.DonationID);

                    }
                    else if (don.DonationType == "Open Pledge")
                    {
                        // Uses the same start-date rule as the Completed Pledge branch: the first
                        // schedule row, or else the donated-on value.
                        var paysch = invoice != null ? PaymentSchedule.App.GetByInvoiceID(invoice.InvoiceID).PagedData : null;
                        var first = paysch != null && paysch.Count > 0 ? paysch[0] : null;
                        var beginOn = first == null ? don.DonatedOn : first.PaymentDueDate;

                        dshape.PledgeDescription = GetPledgeDescription(beginOn.ToDateTime(),
                                                        !string.IsNullOrEmpty(don.DaysOfMonth) ? "DaysOfMonth" : "Periodic",
                                                        don.PledgeEveryInterval, don.PledgeEveryCount.GetValueOrDefault(),
                                                        don.PledgeForInterval, don.PledgeForCount.GetValueOrDefault(), don.DaysOfMonth);

                        dshape.PledgeLogs = DonationPledgeLog.App.GetCurratedList(don.DonationID);

                        // Subscriptions...
                        var infoSubs = don.InvoiceID != null ? PaymentSubscription.App.GetActiveFor(don.InvoiceID.Value) : null;
                        // Only active subscriptions decide HasAutomaticPayments. When the donation
                        // has no invoice, infoSubs is null and hasSubs is false.
                        var hasSubs = infoSubs != null && infoSubs.Count > 0;
                        dshape.HasAutomaticPayments = hasSubs;
                        // Unlike infoSubs, this lists every subscription on the invoice, not just
                        // active ones.
                        dshape.PaymentSubscriptions = don.InvoiceID != null ? PaymentSubscription.App.GetAllFor(don.InvoiceID.Value) : null;

                        if (hasSubs)
                        {
                            bool printDefault = false;
                            // Exactly one active subscription with a single occurrence is treated
                            // as one future payment, and the schedule text is replaced entirely
                            // rather than appended to. Several subscriptions, or one with more
                            // occurrences, fall through to the installments text.
                            if (infoSubs.Count == 1)
                            {
                                var sub = infoSubs.FirstOrDefault();
                                if (sub.TotalOccurrences == 1)
                                {
                                    dshape.GiveOncePaymentScheduleChoice = "Future";
                                    dshape.TypeDescription = string.Format("Open Pledge for {0:C2}", don.Amount);
                                    dshape.TypeSubDescription = "";

                                    dshape.PledgeDescription = string.Format("Future payment of {1:C2} will be made on {0:d}<br/>using {2}.", sub.StartDate.ToDateTimeNullable(), don.Amount, onlinepaymentInfo);
                                    printDefault = true;
                                }
                            }

                            if (!printDefault)
                            {
                                dshape.GiveOncePaymentScheduleChoice = "OnlineInstallments";
                                // Shows the paid and remaining split. For example, Amount 1200
                                // with 300 paid renders "$1,200.00" and "$300.00 Paid, $900.00
                                // Remaining" under en-US.
                                dshape.TypeDescription = string.Format("Open Pledge for {0:C2}<br/><span class=\"tw-small-text\">{1:C2} Paid, {2:C2} Remaining</span>", don.Amount, don.AmountPaid ?? 0M, don.Amount - (don.AmountPaid ?? 0M));
                                dshape.PledgeDescription = string.Format("{0}.<br/><b>Payments are made automatically</b> using {1}", dshape.PledgeDescription, onlinepaymentInfo);
                            }
                        }
                        else
                        {
                            // With no active subscription, installments are settled offline. The
                            // invoice's automatic-payment flag selects which guidance text is
                            // added.
                            dshape.GiveOncePaymentScheduleChoice = "PaySomeNowAndInstallmentsOffline";
                            dshape.TypeDescription = string.Format("Open Pledge for {0:C2}<br/><span class=\"tw-small-text\">{1:C2} Paid, {2:C2} Remaining</span>", don.Amount, don.AmountPaid ?? 0M, don.Amount - (don.AmountPaid ?? 0M));

                            if (hasApurPayment)
                            {
                                // Appended directly to the schedule text with +=, whereas the
                                // manual case below inserts a period before its line break.
                                dshape.PledgeDescription += "<br/>The invoice for this pledge uses <strong>Automatic Pledge Payments</strong> to settle installment payments. To make it easy, we recommend that payments for this pledge be made using the 'Log Hands-On Donation Payments' tool, which lists in one convenient location all automatic pledge payments for all pledges due to help you settle many of them at once rather than settling them one-by-one. Alternatively, installment payments for this single pledge may be made with the Make Payment button below.";
                            }
                            else
                            {
                                dshape.PledgeDescription = string.Format("{0}.<br/>The invoice for this pledge uses <strong>Manual Pledge Payments</strong> to settle installment payments. Payments may be made with the Make Payment button below. To make it easier, though, we recommend using the 'Log Hands-On Donation Payments' tool, which lists in one convenient location all manual payments due to help you manage and settle all of them more efficiently.", dshape.PledgeDescription);
                            }
                        }
                    }
                }

                // The solicitor's first and last names are joined with a single space.
                if (dshape.SolicitorPersonID != null)
                {
                    var solicitor = Galsanex.Platform.Application.Person.App.Get(dshape.SolicitorPersonID.Value);
                    dshape.SolicitorPersonTitle = solicitor.Firstname + " " + solicitor.Lastname;
                }

                return dshape;
            }

            /// <summary>
            /// The constructor takes DonorProfileID first, which is a different order from this
            /// method's parameters.
            /// </summary>
            public static AdminDonationShape GetNewAdminDonationShape(Guid? ParentID, int? ParentSystemClassID, Guid? DonorProfileID)
            {
                AdminDonationShape AdminDonationShape = new AdminDonationShape(DonorProfileID, ParentID, ParentSystemClassID);

                return AdminDonationShape;
            }

            /// <summary>
            /// Seeds a new donation from a recurring-gift template. The template amount becomes
            /// OneTimeAmount. Campaign, appeal and fund are resolved to titles through separate
            /// lookups, and only when their IDs are set.
            /// </summary>
            public static AdminDonationShape GetNewAdminDonationShapeFromRecur(Guid DonationRecurTemplateID)
            {
                var recur = DonationRecurTemplate.App.Get(DonationRecurTemplateID);

                AdminDonationShape AdminDonationShape = new AdminDonationShape(recur.DonorProfileID, recur.ParentID, recur.ParentSystemClassID);
                AdminDonationShape.OneTimeAmount = recur.Amount;
                AdminDonationShape.Note = recur.Note;
                AdminDonationShape.PersonalizedNote = recur.PersonalizedNote;
                AdminDonationShape.DonorsNote = recur.DonorsNote;
                AdminDonationShape.TrackingData = recur.TrackingData;

                if (recur.SolicitorPersonID != null)
                {
                    var solicitor = Galsanex.Platform.Application.Person.App.Get(recur.SolicitorPersonID.Value);
                    // The name is set only when the person lookup returns a record.
                    if (solicitor != null) AdminDonationShape.SolicitorPersonTitle = solicitor.Firstname + " " + solicitor.Lastname;
                }
                if (recur.DonationCampaignID != null) AdminDonationShape.DonationCampaignTitle = DonationCampaign.App.Get(recur.DonationCampaignID.Value).Title;
                if (recur.DonationAppealID != null) AdminDonationShape.DonationAppealTitle = DonationAppeal.App.Get(recur.DonationAppealID.Value).Title;
                if (recur.FundID != null) AdminDonationShape.FundTitle = Fund.App.Get(recur.FundID.Value).Title;

                return AdminDonationShape;
            }

            /// <summary>
            /// Like the template-based prefill, but it also copies the memorial and honor text, the
            /// anonymity flag, the solicitor ID and the donation template title, for recording a
            /// past installment.
            /// </summary>
            public static AdminDonationShape GetNewAdminDonationShapeFromRecurForPast(Guid DonationRecurTemplateID)
            {
                var recur = DonationRecurTemplate.App.Get(DonationRecurTemplateID);

                AdminDonationShape AdminDonationShape = new AdminDonationShape(recur.DonorProfileID, recur.ParentID, recur.ParentSystemClassID);
                AdminDonationShape.OneTimeAmount = recur.Amount;
                AdminDonationShape.InMemoryOf = recur.InMemoryOf;
                AdminDonationShape.InHonorOf = recur.InHonorOf;
                AdminDonationShape.Note = recur.Note;
                AdminDonationShape.DonorsNote = recur.DonorsNote;
                AdminDonationShape.PersonalizedNote = recur.PersonalizedNote;
                AdminDonationShape.DonateAnonymously = recur.DonateAnonymously;
                AdminDonationShape.TrackingData = recur.TrackingData;
                if (recur.SolicitorPersonID != null)
                {
                    AdminDonationShape.SolicitorPersonID = recur.SolicitorPersonID;
                    var solicitor = Galsanex.Platform.Application.Person.App.Get(recur.SolicitorPersonID.Value);
                    AdminDonationShape.SolicitorPersonTitle = solicitor.Firstname + " " + solicitor.Lastname;
                }
                if (recur.DonationTemplateID != null)
                {
                    var template = DonationTemplate.App.Get(recur.DonationTemplateID.Value);
                    AdminDonationShape.DonationTemplateTitle = template.Title;
                }
                if (recur.DonationCampaignID != null) AdminDonationShape.DonationCampaignTitle = DonationCampaign.App.Get(recur.DonationCampaignID.Value).Title;
                if (recur.DonationAppealID != null) AdminDonationShape.DonationAppealTitle = DonationAppeal.App.Get(recur.DonationAppealID.Value).Title;
                if (recur.FundID != null) AdminDonationShape.FundTitle = Fund.App.Get(recur.FundID.Value).Title;

                // Cleared so that the caller must supply the date of the past payment.
                AdminDonationShape.PastPayDate = null;

                return AdminDonationShape;
            }

            /// <summary>
            /// The total is the number of generated occurrences times the per-occurrence amount.
            /// For example, if the generator yields 12 monthly dates, 12 × 50 gives 600.
            /// Occurrences are generated from the server's local DateTime.Now.
            /// </summary>
            public static Decimal CalculatePledgeTotal(String EveryInterval, int EveryCount, String ForInterval, int ForCount, Decimal PerAmount)
            {
                var occs = GeneratePledgeOccurrences(EveryInterval, EveryCount, ForInterval, ForCount, DateTime.Now);

                return (Decimal)occs.Count * PerAmount;
            }

            public static Full GetByTransactionId(string TransactionId)
            {
                // The query runs inside the using block because FirstOrDefault has to execute
                // before the data context is disposed. It returns the first row matching the
                // transaction ID, or the default when there is none.
                using (var ctx = NewDataContext)
                {
                    var query = search_query(ctx, null).Where(x => x.TransactionId == TransactionId);
                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Periodic schedules are counted arithmetically, using integer division, instead of
            /// generating dates. DaysOfMonth schedules are generated and then counted. Any other
            /// schedule type, or an unlisted EveryInterval, returns 0.
            /// </summary>
            public static int CalculatePledgeTotalOccurrenceCount(DateTime StartOn, string PledgeScheduleType, string EveryInterval, int EveryCount, string ForInterval, int ForCount, string DaysOfMonth)
            {
                var currCount = 0;
                var whatDayOfMonth = StartOn.Day;

                if (PledgeScheduleType == "Periodic")
                {
                    switch (ForInterval)
                    {
                        case "DAY":
                            // A DAY span converts each "every" unit into days, with a month as 30
                            // and a year as 365, and the result truncates. For example, 10 days
                            // every 1 WEEK gives 10 / 7 = 1. An EveryCount of 0 throws
                            // DivideByZeroException.
                            if (EveryInterval == "DAY") currCount = ForCount / EveryCount;
                            else if (EveryInterval == "WEEK") currCount = ForCount / (EveryCount * 7);
                            else if (EveryInterval == "MONTH") currCount = ForCount / (EveryCount * 30);
                            else if (EveryInterval == "YEAR") currCount = ForCount / (EveryCount * 365);
                            break;
                        case "WEEK":
                            // A WEEK span treats a day as one seventh of a week and a month as 4
                            // weeks. For example, 3 weeks every 2 DAY gives 21 / 2 = 10.
                            if (EveryInterval == "DAY") currCount = ForCount * 7 / EveryCount;
                            else if (EveryInterval == "WEEK") currCount = ForCount / EveryCount;
                            else if (EveryInterval == "MONTH") currCount = ForCount / (EveryCount * 4);
                            else if (EveryInterval == "YEAR") currCount = ForCount / (EveryCount * 52);
                            break;
                        case "MONTH":
                            // A MONTH span uses 30 days or 4 weeks per month. For example, 6
                            // months every 2 WEEK gives 24 / 2 = 12.
                            if (EveryInterval == "DAY") currCount = ForCount * 30 / EveryCount;
                            else if (EveryInterval == "WEEK") currCount = ForCount * 4 / EveryCount;
                            else if (EveryInterval == "MONTH") currCount = ForCount / EveryCount;
                            else if (EveryInterval == "YEAR") currCount = ForCount / (EveryCount * 12);
                            break;
                        case "YEAR":
                            // A YEAR span uses 365 days, 52 weeks or 12 months. For example, 1
                            // year every 2 WEEK gives 52 / 2 = 26.
                            if (EveryInterval == "DAY") currCount = ForCount * 365 / EveryCount;
                            else if (EveryInterval == "WEEK") currCount = ForCount * 52 / EveryCount;
                            else if (EveryInterval == "MONTH") currCount = ForCount * 12 / EveryCount;
                            else if (EveryInterval == "YEAR") currCount = ForCount / EveryCount;
                            break;
                        default:
                            // Any ForInterval outside the four listed values throws, even when
                            // EveryInterval is valid.
                            throw new Exception("Unknown ForInterval provided to GeneratePledgeOccurrences: " + ForInterval);
                    }
                }
                else if (PledgeScheduleType == "DaysOfMonth")
                {
                    // A parse error is thrown as an exception, but the empty catch swallows it and
                    // any other failure, so bad DaysOfMonth input yields a count of 0 instead of
                    // an error.
                    try
                    {
                        var err = "";
                        var daysOfMonth = PaymentSubscription.App.ParseDaysOfMonthInput(out err, DaysOfMonth);
                        if (!string.IsNullOrEmpty(err)) throw new Exception(err);
                        // StartOn anchors the generated dates, and ForInterval with ForCount
                        // bounds how far they run.
                        var occs = GeneratePledgeOccurrencesForDaysOfMonth(daysOfMonth.ToList(), ForInterval, ForCount, StartOn
                        );

                        currCount = occs.Count;
                    }
                    catch { }
                }

                return currCount;
            }
        }
    }

    #endregion

}
