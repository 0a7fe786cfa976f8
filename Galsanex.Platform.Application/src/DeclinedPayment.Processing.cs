/*
 * Records and settles declined payments. DoDecline is the entry point for a decline notice. It
 * skips transactions that already have a decline. Otherwise it saves an unresolved decline under
 * either a subscription's parent or the invoice behind a one-off payment; in the one-off case it
 * also deletes the payment and reopens the donation as a pledge. Returned eChecks follow a second
 * path: GetReturnedEChecks lists the open ones, GetPaymentsForReturnedECheckInvoice lists the
 * payments on one's invoice, and ReconcileDeclinedECheck takes the chosen payment, resolves the
 * decline and removes that payment's invoice application. Both writing methods work inside a
 * read-committed transaction that is completed only when every step succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using System.Linq.Expressions;


namespace Galsanex.Platform.Application
{
    public partial class DeclinedPayment : GalsanexPlatformObject<DeclinedPayment, tw_DeclinedPayment>
    {
        public partial class App : GalsanexCrudApplicationLogic<DeclinedPayment, tw_DeclinedPayment, Full, Guid, App>
        {
            /// <summary>
            /// The decline recorded for a transaction, or null when there is none.
            /// </summary>
            public static Full GetByTransactionId(string TransactionId)
            {
                // FirstOrDefault turns "no match" into null, which DoDecline uses to tell whether
                // a decline already exists; if several rows match, only the first is returned.
                using (var ctx = NewDataContext)
                    return search_query(ctx, null).Where(x => x.TransactionId == TransactionId).FirstOrDefault();
            }

            /// <summary>
            /// Lists open declines on invoices whose eCheck came back as a returned item, giving
            /// the entries a user picks from before calling GetPaymentsForReturnedECheckInvoice and
            /// ReconcileDeclinedECheck.
            /// </summary>
            public static List<Full> GetReturnedEChecks() 
            {
                using (var dc = NewDataContext)
                {
                    // The system class id of Invoice is needed to keep only declines whose
                    // ParentID is an invoice, so the join on InvoiceID below is meaningful.
                    var sc_invoice = new Invoice().GetSystemClassId();
                    // All four conditions must hold: unresolved, invoice parent, PaymentType
                    // exactly "eCheck" and DeclinedNotes exactly "returnedItem"; declines written
                    // by DoDecline carry "declined" instead and never appear here.
                    var query = from d in search_query(dc, null)
                                join i in dc.tw_Invoices on d.ParentID equals i.InvoiceID
                                where d.Resolved == false && d.ParentSystemClassID == sc_invoice && d.PaymentType == "eCheck" && d.DeclinedNotes == "returnedItem"
                                select new 
                                {
                                    DeclinedPaymentID = d.DeclinedPaymentID,
                                    PaymentType = d.PaymentType,
                                    TransactionId = d.TransactionId,
                                    DeclinedNotes = d.DeclinedNotes,
                                    Resolved = d.Resolved,
                                    PaymentDescription = d.PaymentDescription,
                                    PaymentDate = d.PaymentDate,
                                    Amount = d.Amount,
                                    PaymentID = d.PaymentID,
                                    InvoiceNumber = i.InvoiceNumber
                                };
                    // The query runs once at ToList, and the rows are then mapped in memory; only
                    // the id, TransactionId, InvoiceNumber and Amount reach the returned Full
                    // objects, the other projected columns are dropped.
                    var rslt = query.ToList().Select(result => new Full()
                    {
                        DeclinedPaymentID = result.DeclinedPaymentID,
                        TransactionId = result.TransactionId,
                        InvoiceNumber = result.InvoiceNumber,
                        Amount = result.Amount
                    }).ToList();
                    return rslt;
                }
            }

            /// <summary>
            /// The payments applied to the invoice of a returned eCheck, one of which the check
            /// returned; each row carries the decline for ReconcileDeclinedECheck.
            /// </summary>
            public static List<object> GetPaymentsForReturnedECheckInvoice(Guid DeclinedPaymentID)
            {
                using (var dc = NewDataContext)
                {
                    // The cast to Guid? makes a missing decline give null instead of an empty
                    // Guid; the decline's ParentID is taken to be an invoice id, as
                    // GetReturnedEChecks ensures for the declines it lists.
                    var InvoiceID = dc.tw_DeclinedPayments.Where(d => d.DeclinedPaymentID == DeclinedPaymentID).Select(d => (Guid?)d.ParentID).FirstOrDefault();
                    // Each row is one application of a payment to the invoice, so Amount is the
                    // applied amount, not the payment's total; a payment applied twice to the same
                    // invoice yields two rows.
                    var query = from pai in dc.tw_PaymentAppliedToInvoices
                                join p in dc.tw_Payments on pai.PaymentID equals p.PaymentID
                                join i in dc.tw_Invoices on pai.InvoiceID equals i.InvoiceID
                                where pai.InvoiceID == InvoiceID
                                select new
                                {
                                    PaymentID = p.PaymentID,
                                    PaymentType = p.PaymentType,
                                    PaymentDate = p.PaymentDate,
                                    Amount = pai.Amount,
                                    InvoiceID = pai.InvoiceID,
                                    DeclinedPaymentID = DeclinedPaymentID,
                                    InvoiceNumber = i.InvoiceNumber,
                                    otid = p.TransactionId
                                };
                    // The rows are anonymous, so callers read them only as objects; every row
                    // repeats the DeclinedPaymentID and carries the payment's own TransactionId as
                    // otid, so a chosen row holds both ids ReconcileDeclinedECheck needs.
                    return query.ToList<object>();
                }
            }

            /// <summary>
            /// Resolves a returned eCheck by tying it to the payment the user picked and removing
            /// that payment's application to its invoice, returning the combined validation result
            /// with a user-facing message on success.
            /// </summary>
            public static ValidationResultCollection ReconcileDeclinedECheck(Guid DeclinedPaymentID, Guid PaymentID)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var declined = DeclinedPayment.App.Get(DeclinedPaymentID);
                    // Resolving and linking happen before the checks below; because the
                    // transaction is completed only at the end, a later failure or exception
                    // leaves this change uncommitted.
                    declined.Resolved = true;
                    declined.PaymentID = PaymentID;

                    var rslt = DeclinedPayment.App.Update(declined);
                    if (!rslt.WasSuccessful) return rslt;

                    // A payment with more than one invoice application is refused by exception,
                    // since only one application can be removed here.
                    var paymentsQ = PaymentAppliedToInvoice.App.GetByPaymentID(PaymentID, null);
                    if (paymentsQ.Count > 1) throw new Exception("The eCheck payment you selected is applied accross multiple invoices. Please contact support@helpdesk.example for further assistance with this."); 
                    var payment = paymentsQ.FirstOrDefault();

                    // With no application found nothing is deleted, and the message below reports
                    // an amount of 0.00.
                    if (payment != null)
                        rslt += PaymentAppliedToInvoice.App.Delete(payment, true);

                    if (rslt.WasSuccessful)
                    {
                        // The message text contains markup line breaks, so it is meant to be shown
                        // as HTML; the amount comes from the deleted application, e.g. an
                        // application of 50 gives "$" followed by its rounded text.
                        rslt.Message = "The payment you selected in the amount of $" + (payment != null ? payment.Amount.RoundForMoney().ToString() : "0.00") + " has been removed from JalmeVo." + "<br /><br />"
                            + "You may now hit the 'Back' button and proceed to the item with the declined payment " 
                            + "(e.g., the contract, donation, etc.) to (A) "
                            + "send the payment form back to the user in the case of a contract or application with a declined payment OR " 
                            + "(B) re-enter the payment in the case of a donation with a declined payment. " 
                            + "This may require the payer to submit new payment information (e.g., a new credit card number or ACH bank inforamtion) or to " 
                            + "use a different payment method (e.g., submitting a physical check or cash instead).";
                        // Reached only when the update and the optional delete both succeeded; a
                        // failed result is returned with the transaction left uncompleted.
                        ts.Complete();
                    }
                    return rslt;
                }
            }

            /// <summary>
            /// Entry point for a reported decline. A non-empty SubscriptionId selects the
            /// subscription path, which only records the decline. An empty one selects the one-off
            /// path, which records the decline, deletes the payment and reopens any donation.
            /// </summary>
            public static ValidationResultCollection DoDecline(string TransactionId, string SubscriptionId, string PaymentDate, string PaymentType, decimal Amount)
            {

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    if (string.IsNullOrEmpty(TransactionId))
                        throw new Exception("A TransactionId was not provided to DoDecline but is required to process the decline.");

                    // Results from each save are added to this collection with +=, so one failure
                    // anywhere makes WasSuccessful false and blocks the commit at the end.
                    var rslt = ValidationResultCollection.Success;

                    //if we already have a decline, do not decline it again.
                    var existing = DeclinedPayment.App.GetByTransactionId(TransactionId);
                    // Repeated notices for the same TransactionId return success without writing
                    // anything, so a decline is recorded at most once per transaction.
                    if (existing != null)
                        return rslt;

                    if (!string.IsNullOrEmpty(SubscriptionId))
                    {
                        var subscription = PaymentSubscription.App.GetBySubscriptionId(SubscriptionId);
                        if (subscription == null)
                            throw new Exception("A Subscription had a declined payment but the Subscription was not found in JalmeVo.  The SubscriptionId was " + SubscriptionId);

                        // The new decline takes its parent from the subscription, so it points at
                        // the recurring template or invoice the subscription belongs to, not at a
                        // payment.
                        DeclinedPayment declined = App.New();
                        declined.TransactionId = TransactionId;
                        declined.ParentID = subscription.ParentID;
                        declined.ParentSystemClassID = subscription.ParentSystemClassID;
                        declined.PaymentDate = PaymentDate;
                        declined.DeclinedNotes = "declined";
                        declined.Amount = Amount;
                        declined.Resolved = false;
                        // For recurring donation templates the type is judged from the stored card
                        // digits: any LastFourOnCard means "Credit Card", otherwise "eCheck". A
                        // parent of any other class leaves description and type as New set them.
                        if (subscription.ParentSystemClassID == new DonationRecurTemplate().GetSystemClassId())
                        {
                            var donation = DonationRecurTemplate.App.GetFull(subscription.ParentID);
                            declined.PaymentDescription = DonationRecurTemplate.App.GetPaymentDescription(donation);
                            declined.PaymentType = !string.IsNullOrEmpty(donation.LastFourOnCard) ? "Credit Card" : "eCheck";
                        }
                        else if (subscription.ParentSystemClassID == new Invoice().GetSystemClassId())
                        {
                            var invoice = Invoice.App.Get(subscription.ParentID);
                            var donation = Donation.App.GetByInvoiceID(invoice.InvoiceID, null).PagedData.FirstOrDefault();
                            // PaymentDate is a string, so the {2:g} format has no effect and the
                            // text is inserted unchanged; the amount is formatted as currency in
                            // the current culture, e.g. 25 with eCheck gives "eCheck for $25.00 on
                            // " plus the date text in a US culture.
                            declined.PaymentDescription = string.Format("{0} for {1:C2} on {2:g}", PaymentType, Amount, PaymentDate);
                            // Only the first donation on the invoice is consulted; with none the
                            // type is "Unknown", otherwise card digits mean "Credit Card" and
                            // their absence "eCheck".
                            declined.PaymentType = donation == null ? "Unknown" : !string.IsNullOrEmpty(donation.CreditCardLastFour) ? "Credit Card" : "eCheck";
                        }

                        rslt += DeclinedPayment.App.Update(declined);
                    }
                    else
                    {
                        // The one-off path needs an existing payment for the transaction and
                        // throws when there is none, leaving the transaction uncompleted.
                        var payment = Payment.App.GetByTransactionId(TransactionId);
                        if (payment == null)
                            throw new Exception("Unable to mark a payment as declined, the payment was not found by TransactionId in the JalmeVo system.  TransactionId = " + TransactionId);

                        var donation = Donation.App.GetByTransactionId(TransactionId);

                        var paymentsQ = PaymentAppliedToInvoice.App.GetByPaymentID(payment.PaymentID, null).PagedData;
                        var payment2 = paymentsQ == null || paymentsQ.Count == 0 ? null : paymentsQ.FirstOrDefault();

                        // The parent is chosen in order: the donation's invoice, else the first
                        // invoice the payment is applied to, else the payment's own parent; e.g.
                        // no donation but one application to invoice A gives parent A with the
                        // Invoice class id.
                        var parentId = donation == null ? (payment2 == null ? payment.ParentID : payment2.InvoiceID) : donation.InvoiceID.Value;
                        var parentSsstemClassId = donation == null ? (payment2 == null ? payment.ParentSystemClassID : new Invoice().GetSystemClassId()) : (new Invoice().GetSystemClassId());

                        var data = Payment.App.GetFull(payment.PaymentID);

                        DeclinedPayment declined = DeclinedPayment.App.New();
                        declined.PaymentDescription = data.PaymentDescription;
                        declined.TransactionId = TransactionId;
                        declined.ParentID = parentId;
                        declined.ParentSystemClassID = parentSsstemClassId;
                        declined.PaymentDate = PaymentDate;
                        declined.DeclinedNotes = "declined";
                        declined.Resolved = false;
                        declined.PaymentType = PaymentType;
                        declined.Amount = Amount;

                        // The decline is saved before the payment is deleted, since its
                        // description was read from the payment's full record above.
                        rslt += DeclinedPayment.App.Update(declined);


                        if (rslt.WasSuccessful)
                        {
                            // Deleting the payment runs only after the decline saved; the true
                            // argument is passed through to Delete unchanged.
                            rslt += Payment.App.Delete(payment, true);
                        }
                        if (rslt.WasSuccessful)
                        {
                            // A declined donation is turned into an open pledge of one payment
                            // over one month, so the amount is owed again instead of being counted
                            // as paid.
                            if (donation != null)
                            {
                                donation.DonationType = "Open Pledge";
                                donation.PledgeEveryCount = 1;
                                donation.PledgeForCount = 1;
                                donation.PledgeEveryInterval = "MONTH";
                                donation.PledgeForInterval = "MONTH";
                                rslt += Donation.App.Update(donation);

                                if (rslt.WasSuccessful)
                                {
                                    // A schedule is added only when the invoice has none, due for
                                    // the full donation amount on the original donation date, so a
                                    // repeat of this step does not duplicate schedules.
                                    var scheds = PaymentSchedule.App.GetByInvoiceID(donation.InvoiceID.Value, null).PagedData;
                                    if (scheds == null || scheds.Count == 0)
                                    {
                                        PaymentSchedule sched = PaymentSchedule.App.New();
                                        sched.InvoiceID = donation.InvoiceID.Value;
                                        sched.AmountDue = donation.Amount;
                                        sched.PaymentDueDate = donation.DonatedOn;

                                        rslt += PaymentSchedule.App.Update(sched);
                                    }
                                }
                            }
                        }
                    }

                    // Completing the transaction only on full success means any failed save, from
                    // the decline through the schedule, rolls back every earlier write in this
                    // call.
                    if (rslt.WasSuccessful)
                        ts.Complete();
                    return rslt;
                }
            }
        }
    }
}
