using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Donation
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Donation.Full, System.Guid, App>
        {
            /// <summary>
            /// The reverse of CompletePledge: a "Completed Pledge" no longer paid in full (a
            /// payment was removed) goes back to "Open Pledge".
            /// </summary>
            public static ValidationResultCollection UnCompletePledge(Guid DonationID)
            {
                var donation = GetFull(DonationID);
                if (donation == null || donation.DonationType != "Completed Pledge" || (donation.AmountPaid ?? 0M) >= donation.Amount)
                    return ValidationResultCollection.Success;
                var d = Get(DonationID);
                d.DonationType = "Open Pledge";
                return Update(d);
            }

            /// <summary>
            /// The donations already in the thank-you batch for its kind (Initial, Pledge
            /// Complete, Year-End, Recurring Gifts), narrowed by donation type as
            /// GetLackingThankYou does.
            /// </summary>
            public static PagedResult<Donation.Full> GetForThankYou(Guid ThankYouID, string ThankYouType, string DonationType, QueryModifier modifier)
            {
                using (var dc = NewDataContext)
                {
                    var query = search_query(dc, modifier);
                    if (ThankYouType == "Initial")
                        query = query.Where(d => d.InitialThankYouID == ThankYouID);
                    else if (ThankYouType == "Pledge Complete")
                        query = query.Where(d => d.PledgeCompleteThankYouID == ThankYouID);
                    else if (ThankYouType == "Year-End")
                        query = query.Where(d => d.YearEndThankYouID == ThankYouID);
                    else if (ThankYouType == "Recurring Gifts")
                        query = query.Where(d => d.RecurringGiftThankYouID == ThankYouID);
                    if (DonationType == "Pledge")
                        DonationType = "Completed Pledge";
                    if (DonationType == "Gift" || DonationType == "Open Pledge" || DonationType == "Completed Pledge" || DonationType == "Recur Gift")
                        query = query.Where(d => d.DonationType == DonationType);
                    return query.Apply(dc, modifier);
                }
            }

            /// <summary>
            /// Records the gift for one settled payment of an online recurring gift: a new gift on
            /// the recurring gift, paid by the settled transaction.
            /// </summary>
            public static ValidationResultCollection CreateNewPayNowGiftForRecur(Guid DonationRecurTemplateID, IDonationShape Shape, string TransactionId, string PaymentDate)
            {
                Shape.DonationRecurTemplateID = DonationRecurTemplateID;
                Shape.IsActualizedRecurGift = true;
                Shape.GiveOption = "Once";
                Shape.GiveOncePaymentScheduleChoice = "PayNow";
                Shape.PaymentOptions.TransactionId = TransactionId;
                var admin = Shape as AdminDonationShape;
                if (admin != null)
                {
                    admin.PaymentDate = PaymentDate;
                    admin.OverrideDonatedOnDate = PaymentDate;
                }
                return SaveNewDonationFromShape(Shape);
            }

            /// <summary>
            /// Saves a new donation from a donation form: donor records first, then the shape's
            /// own checks; a recurring gift becomes a recurring gift record (with its
            /// subscriptions online, or its offline schedule); a gift or pledge becomes a donation
            /// with its invoice, paid now (gift, or a pledge's initial payment) offline or online,
            /// and a pledge gets its payment schedule and, online, its subscriptions. An online
            /// charge is finalized only when everything saved, else voided. Data holds the new
            /// DonationID or DonationRecurTemplateID.
            /// </summary>
            public static ValidationResultCollection SaveNewDonationFromShape(IDonationShape Shape)
            {
                var rtn = ReconcileParentAndProfileForShape(ref Shape);
                if (!rtn.WasSuccessful)
                    return rtn;
                rtn += Shape.Validate();
                if (!rtn.WasSuccessful)
                    return rtn;

                var data = new ParameterDictionary();
                var payment = Shape.PaymentOptions ?? new PaymentOptionsShape { PaymentMode = "None" };
                FinalizeAuthNetTransactionPayload payload = null;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    if (Shape.GiveOption == "Recur")
                    {
                        var rec = new RecurringGiftShape { PaymentOptions = payment, MetaDatas = Shape.MetaDatas };
                        rec.DonationRecurTemplateID = Guid.NewGuid();
                        rec.ParentID = Shape.ParentID.Value;
                        rec.ParentSystemClassID = Shape.ParentSystemClassID.Value;
                        rec.DonorProfileID = Shape.DonorProfileID.Value;
                        rec.DonationTemplateID = Shape.DonationTemplateID;
                        rec.DonationCampaignID = Shape.DonationCampaignID;
                        rec.DonationAppealID = Shape.DonationAppealID;
                        rec.FundID = Shape.FundID;
                        rec.StartDate = Shape.StartDate;
                        rec.Amount = Shape.Amount ?? 0M;
                        rec.RecurType = Shape.RecurType;
                        rec.DaysOfMonth = Shape.DaysOfMonth;
                        rec.RecurEveryInterval = Shape.RecurEveryInterval;
                        rec.RecurEveryCount = Shape.RecurEveryCount;
                        rec.GivingName = Shape.GivingName;
                        rec.InHonorOf = Shape.InHonorOf;
                        rec.InMemoryOf = Shape.InMemoryOf;
                        rec.MetaDataGroupID = Shape.MetaDataGroupID;
                        rec.DonateAnonymously = Shape.DonateAnonymously;
                        rec.GiftMatchingName = Shape.GiftMatchingName;
                        rec.TrackingData = Shape.TrackingData;
                        var admin = Shape as AdminDonationShape;
                        if (admin != null)
                        {
                            rec.Note = admin.Note;
                            rec.DonorsNote = admin.DonorsNote;
                            rec.PersonalizedNote = admin.PersonalizedNote;
                            rec.SolicitorPersonID = admin.SolicitorPersonID;
                        }
                        var template = payment.PaymentMode == "Offline" ? rec.ApplyOfflinePaymentChangesToRecur(rec) : rec.ApplyOnlinePaymentChangesToRecur(rec);
                        var changes = new ParameterDictionary(template);
                        changes["MetaDatas"] = Shape.MetaDatas;
                        rtn += DonationRecurTemplate.App.Update(template.DonationRecurTemplateID, changes);
                        if (rtn.WasSuccessful)
                        {
                            if (!template.OfflinePayments)
                                rtn += PaymentSubscription.App.CreateAllSubscriptionsForParentFromShape(template.DonationRecurTemplateID, new DonationRecurTemplate().GetSystemClassId(), rec);
                            else
                                rtn += DonationRecurTemplateSchedule.App.ReconcileForRecur(template.DonationRecurTemplateID);
                        }
                        data["DonationRecurTemplateID"] = (Guid?)template.DonationRecurTemplateID;
                    }
                    else
                    {
                        var choice = Shape.GiveOncePaymentScheduleChoice;
                        if (Shape.GiveOption == "InKind")
                            Shape.GiveOncePaymentScheduleChoice = choice = "PayNow";
                        bool gift = choice == "PayNow" || choice == "LogPastDonation";
                        bool billLater = choice == "BillMeLater";
                        if (billLater)
                        {
                            // Billed later: an open pledge of one offline payment, nothing paid now.
                            Shape.GiveOncePaymentScheduleChoice = choice = "PaySomeNowAndInstallmentsOffline";
                            Shape.PledgeInitialPaymentAmount = 0;
                        }
                        if (choice == "Future" || billLater)
                        {
                            // A future payment (or a bill for later) is a pledge of one payment.
                            Shape.PledgeScheduleType = "Periodic";
                            if (choice == "Future")
                                Shape.PledgeStartDate = Shape.FuturePayDate;
                            Shape.PledgeEveryCount = 1;
                            Shape.PledgeEveryInterval = "MONTH";
                            Shape.PledgeForCount = 1;
                            Shape.PledgeForInterval = "MONTH";
                        }
                        var donation = gift ? Shape.EmitGift() : Shape.EmitPledge();
                        if (Shape.DonationRecurTemplateID.HasValue)
                        {
                            donation.DonationRecurTemplateID = Shape.DonationRecurTemplateID;
                            donation.DonationType = "Recur Gift";
                        }
                        if (Shape.GiveOption == "InKind")
                        {
                            donation.InKind = true;
                            donation.InKindDescription = Shape.InKindDescription;
                            donation.InKindPerceivedValue = Shape.InKindPerceivedValue;
                            donation.InKindFairMarketValue = Shape.InKindFairMarketValue;
                        }

                        Invoice invoice = null;
                        if (!donation.InKind)
                        {
                            invoice = Invoice.App.New(donation.ParentID, donation.ParentSystemClassID, donation.GivingName);
                            invoice.Amount = invoice.SubTotal = donation.Amount;
                            invoice.InvoiceDate = invoice.DueDate = donation.DonatedOn;
                            invoice.InvoiceDescription = $"{Shape.AuthNetDescriptionGiveOption()} from {donation.GivingName}";
                            invoice.Terms = "Due on Receipt";
                            var items = new List<InvoiceLineItem>();
                            var accountingItem = AccountingItem.App.GetByInvoiceLineItemType(gift ? "donation.gift" : "donation.pledge").FirstOrDefault();
                            if (accountingItem != null)
                            {
                                var li = InvoiceLineItem.App.NewWithInvoiceID(invoice.InvoiceID);
                                li.Description = invoice.InvoiceDescription;
                                li.Quantity = 1;
                                li.Rate = li.TotalAmount = donation.Amount;
                                li.AccountingItemID = accountingItem.AccountingItemID;
                                li.AccountingClassID = accountingItem.DefaultAccountingClassID;
                                items.Add(li);
                            }
                            rtn += Invoice.App.Update(invoice, items);
                            donation.InvoiceID = invoice.InvoiceID;
                        }
                        if (rtn.WasSuccessful)
                            rtn += UpdateWithMetaData(donation, Shape.MetaDatas, false, Shape.AllowInsertOnlyByDonationID);
                        data["DonationID"] = (Guid?)donation.DonationID;

                        // What is paid now: the whole gift, or a pledge's initial payment.
                        decimal payNow = gift ? donation.Amount : (Shape.PledgeInitialPaymentAmount ?? 0M);
                        if (rtn.WasSuccessful && invoice != null && payNow > 0 && choice != "Future")
                        {
                            string description = Shape.DescriptionForAuthnet ?? GetPaymentDescriptionFromShape(Shape);
                            if (payment.PaymentMode == "Offline")
                            {
                                var paidOn = (Shape as AdminDonationShape)?.PaymentDate;
                                rtn += ApplyOfflinePaymentToPledge(donation.DonationID, payNow, payment, string.IsNullOrEmpty(paidOn) ? donation.DonatedOn : paidOn, false, description);
                            }
                            else if (payment.PaymentMode == "AuthorizeNet")
                            {
                                rtn += Payment.App.ApplyNewPaymentToInvoice(out payload, payNow, invoice.InvoiceID, donation.DonationID, donation.GetSystemClassId(), payment.OnlinePaymentType,
                                    null, payment.AsPaymentTypeCreditCardFull, null, null, null, payment.AsOnlineECheck, DateTime.Now, null, description, payment.AsPaymentTypeExternalFull, null, invoice.InvoiceNumber);
                                if (rtn.WasSuccessful)
                                    rtn += ApplyOnlinePaymentInfoToDonationAndUpdate(donation.DonationID, payment);
                            }
                        }
                        if (rtn.WasSuccessful && invoice != null && !gift)
                        {
                            rtn += AttachDonationPaymentScheduleForPledge(donation.DonationID, invoice.InvoiceID, Shape, false, donation.DonatedOn.ToDateTimeNullable(), false);
                            if (rtn.WasSuccessful && payment.PaymentMode == "AuthorizeNet" && (choice == "OnlineInstallments" || choice == "Future"))
                                rtn += ReconcileSubscriptionsToPledge(donation.DonorProfileID, invoice.InvoiceID, donation.Amount, Shape, payment, false, donation.DonatedOn.ToDateTimeNullable(), payNow > 0);
                        }
                    }

                    if (payload != null)
                    {
                        if (rtn.WasSuccessful)
                            rtn += Payment.App.FinalizeAuthnetTransaction(payload);
                        else
                            Payment.App.VoidAuthnetTransaction(payload);
                    }
                    if (rtn.WasSuccessful)
                        scope.Complete();
                }
                rtn.Data = data;
                return rtn;
            }
        }
    }
}
