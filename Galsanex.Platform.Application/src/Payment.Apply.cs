/*
 * Records a payment and applies it to one or more invoices, and records scheduled automatic
 * payments. ApplyNewPaymentToInvoice and ApplyExistingPaymentToInvoice follow the same path. They
 * fill in the owner from the invoice if needed, build a Payment, save it with a record for its
 * payment type, then apply it to invoices, all inside one read-committed TransactionScope. The
 * new-payment path can also get a payload back from the authorize-only card, eCheck or
 * saved-method helpers. ApplyAutoPayment records an "Other" payment from an invoice's auto-payment
 * settings, may complete a pledge, and can send a confirmation email. SaveWithCheck is one of the
 * save helpers the dispatch calls.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Collections.Generic;
using System.Transactions;
using System.Threading;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using AuthorizeNet;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex {
    namespace Platform.Application {

        public partial class Payment {

            public partial class App : GalsanexCrudApplicationLogic<Payment, tw_Payment, Payment.Full, Guid, App> {
                #region Database Services

                /// <summary>
                /// Which invoices receive the payment is picked in this order:
                /// SpreadAcrossInvoiceIDs when it has items, then InvoicesAndAmounts when it has
                /// items, and otherwise InvoiceID alone with Amount. PaymentID comes back only when
                /// the scope completes. AuthNetFinalizePayload is whatever the card, eCheck or
                /// saved-method helper produced; other payment types leave it null.
                /// </summary>
                public static ValidationResultCollection ApplyNewPaymentToInvoice(out FinalizeAuthNetTransactionPayload AuthNetFinalizePayload, decimal Amount, Guid InvoiceID, Guid? ParentID, int? ParentSystemClassID, string PaymentType,
                    PaymentTypeCheck ByCheck, PaymentTypeCreditCard.Full ByCard, PaymentTypeCash ByCash, PaymentTypeOther ByOther, PaymentTypeAdjustment Adjustment, PaymentTypeAch.Full ByAch, Nullable<DateTime> PaymentDate,
                    string TransactionId, out Guid? PaymentID, List<Guid> SpreadAcrossInvoiceIDs, string Description, PaymentTypeExternal.Full ByExternal, Dictionary<Guid, decimal> InvoicesAndAmounts, string InvoiceNumber, bool IsOffline = false) {
                    // C# requires out parameters to be assigned before the method returns. Setting
                    // them first means the early validation failures return both as null.
                    AuthNetFinalizePayload = null;
                    PaymentID = null;

                    // The payment, its type record and every invoice application share this scope.
                    // scope.Complete is reached only when all of them succeed. Otherwise,
                    // disposing the scope at the end of the using block discards all of the work.
                    using (TransactionScope scope = TransactionHelper.NewReadCommitted()) {
                        ValidationResultCollection results = ValidationResultCollection.Success;

                        // The owner is taken from the invoice when either half of the pair is
                        // missing. A caller that passes only ParentID therefore has it replaced by
                        // the invoice's OwnerID.
                        if (!ParentID.HasValue || !ParentSystemClassID.HasValue) {


                            // With no single invoice given, the first spread invoice supplies the
                            // owner. For example, InvoiceID empty and SpreadAcrossInvoiceIDs {A,
                            // B} means A is looked up.
                            if (InvoiceID == Guid.Empty && SpreadAcrossInvoiceIDs != null && SpreadAcrossInvoiceIDs.Count > 0)
                                InvoiceID = SpreadAcrossInvoiceIDs.FirstOrDefault();

                            Invoice invoice = Invoice.App.Get(InvoiceID);
                            ParentID = invoice.OwnerID;
                            ParentSystemClassID = invoice.OwnerSystemClassID;
                        }

                        // The invoice number is looked up here so the card, eCheck and
                        // saved-method helpers can pass it along. This lookup uses InvoiceID after
                        // the reassignment above.
                        if (string.IsNullOrEmpty(InvoiceNumber)) {
                            Invoice invoice = Invoice.App.Get(InvoiceID);
                            if (invoice != null)
                                InvoiceNumber = invoice.InvoiceNumber;
                        }


                        // These checks catch an invoice whose owner fields are null. Both failures
                        // are recorded before the WasSuccessful test below skips the rest of the
                        // method.
                        if (!ParentID.HasValue)
                            results.AddResult(ValidationResult.Exception("A ParentID was not provided and once could not be derived from the Invoice!"));

                        if (!ParentSystemClassID.HasValue)
                            results.AddResult(ValidationResult.Exception("A ParentSystemClassID was not provided and once could not be derived from the Invoice!"));

                        if (results.WasSuccessful) {
                            // The && binds tighter than ||. So the date becomes the client's
                            // current time for any online card or eCheck payment, or when no date
                            // was supplied. Example: "Check" with a date keeps that date. An
                            // offline "Credit Card" with a date keeps it. An online "Credit Card"
                            // with a date gets ClientNow instead.
                            if ((PaymentType == "eCheck" || PaymentType == "Credit Card") && !IsOffline || !PaymentDate.HasValue)
                                PaymentDate = ClientSettingsHelper.ClientNow();

                            // The type records below are created with payment.PaymentID before the
                            // payment is saved. They are therefore keyed to the ID on the object
                            // New() returned.
                            Payment.Full payment = new Payment.Full(New());
                            payment.PaymentType = PaymentType;
                            payment.ParentID = ParentID.Value;
                            payment.ParentSystemClassID = ParentSystemClassID.Value;
                            payment.PaymentDate = PaymentDate.ToProperString();
                            payment.Amount = Amount;
                            payment.TransactionId = TransactionId;

                            // Each branch copies the caller's fields onto a fresh type record
                            // linked to this payment. It then calls a helper that saves the
                            // payment together with that record. Missing detail objects throw
                            // instead of adding a validation result.
                            if (PaymentType == "Check") {
                                if (ByCheck == null)
                                    throw new Exception("A null ByCheck was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                // The caller's check object is not saved directly. Only its name
                                // and number are copied, and a null check number is stored as an
                                // empty string.
                                PaymentTypeCheck check = PaymentTypeCheck.App.NewWithPaymentID(payment.PaymentID);
                                check.NameOnCheck = ByCheck.NameOnCheck;
                                check.CheckNumber = ByCheck.CheckNumber ?? "";
                                results += SaveWithCheck(payment, check);

                            } else if (PaymentType == "Credit Card") {

                                if (ByCard == null)
                                    throw new Exception("A null ByCard was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeCreditCard.Full card = new PaymentTypeCreditCard.Full(PaymentTypeCreditCard.App.NewWithPaymentID(payment.PaymentID));
                                card.NameOnCard = ByCard.NameOnCard;
                                card.LastFour = ByCard.LastFour;
                                card.CardNumber = ByCard.CardNumber; // If Online Credit Card (not manually entered)
                                card.CVV2 = ByCard.CVV2;
                                card.ExpiryMonth = ByCard.ExpiryMonth;
                                card.ExpiryYear = ByCard.ExpiryYear;
                                card.BillingAddress1 = ByCard.BillingAddress1;
                                card.BillingCity = ByCard.BillingCity;
                                card.BillingRegion = ByCard.BillingRegion;
                                card.BillingPostalCode = ByCard.BillingPostalCode;
                                card.BillingCountryCode = ByCard.BillingCountryCode;
                                // This passes the owner ID, invoice number and description to the
                                // authorize-only helper. The helper's payload is used further down
                                // to stamp the transaction id onto the payment.
                                results += SaveWithCardAuthorizeOnly(payment, card, ParentID.Value, InvoiceNumber, out AuthNetFinalizePayload, Description);

                            } else if (PaymentType == "eCheck") {
                                // Unlike the other branches, the caller's ACH object is linked to
                                // this payment and passed on as it is, with no copy and no null
                                // check.
                                ByAch.PaymentID = payment.PaymentID;
                                results += SaveWithAchAuthorizeOnly(payment, ByAch, ParentID.Value, InvoiceNumber, out AuthNetFinalizePayload, "eCheck");

                            } else if (PaymentType == "Cash") {
                                if (ByCash == null)
                                    throw new Exception("A null ByCash was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeCash cash = PaymentTypeCash.App.NewWithPaymentID(payment.PaymentID);
                                cash.GivenByName = ByCash.GivenByName;
                                cash.TakenByName = ByCash.TakenByName;
                                results += SaveWithCash(payment, cash);

                            } else if (PaymentType == "Other") {
                                if (ByOther == null)
                                    throw new Exception("A null ByOther was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeOther other = PaymentTypeOther.App.NewWithPaymentID(payment.PaymentID);
                                other.OtherPaymentType = ByOther.OtherPaymentType;
                                other.Name = ByOther.Name;
                                other.Note = ByOther.Note;
                                other.AccountNumber = ByOther.AccountNumber;
                                results += SaveWithOther(payment, other);

                            } else if (PaymentType == "Adjustment") {
                                if (Adjustment == null)
                                    throw new Exception("A null Adjustment was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                // The adjustment's Reason is read again later and used as the note
                                // on each invoice application from InvoicesAndAmounts.
                                PaymentTypeAdjustment adjustment = PaymentTypeAdjustment.App.NewWithPaymentID(payment.PaymentID);
                                adjustment.AdjustmentAmount = Adjustment.AdjustmentAmount;
                                adjustment.Reason = Adjustment.Reason;
                                adjustment.ApprovedByPersonID = Adjustment.ApprovedByPersonID;
                                adjustment.ApprovedByOther = Adjustment.ApprovedByOther;
                                adjustment.Comments = Adjustment.Comments;
                                results += SaveWithAdjustment(payment, adjustment);

                            } else if (PaymentType == "Saved Payment Method") {

                                if (ByExternal == null)
                                    throw new Exception("A null External Payment Type was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                // The saved-method record carries two pairs of profile IDs and the
                                // UseJalmeVoAuthnet flag, all copied unchanged from the caller's
                                // object.
                                PaymentTypeExternal.Full external = new PaymentTypeExternal.Full(PaymentTypeExternal.App.NewWithPaymentID(payment.PaymentID));
                                external.ExternalPaymentProfileID = ByExternal.ExternalPaymentProfileID;
                                external.CustomerProfileID = ByExternal.CustomerProfileID;
                                external.PaymentProfileID = ByExternal.PaymentProfileID;
                                external.JalmeVoCustomerProfileID= ByExternal.JalmeVoCustomerProfileID;
                                external.JalmeVoPaymentProfileID= ByExternal.JalmeVoPaymentProfileID;
                                external.UseJalmeVoAuthnet = ByExternal.UseJalmeVoAuthnet;
                                results += SaveWithExternalAuthorizeOnly(payment, external, out AuthNetFinalizePayload, InvoiceNumber, Description);

                            } else
                                results.AddResult(ValidationResult.Exception("An unknown PaymentType was provided to ApplyNewPaymentToInvoice! (" + PaymentType + ")"));

                            // Example: InvoicesAndAmounts {A: 50, B: 0, C: 25} applies 50 to A and
                            // 25 to C, and skips B because its value is zero. The first failing
                            // application stops the loop, and the scope then rolls back any
                            // earlier applications.
                            if (results.WasSuccessful) {
                                if (SpreadAcrossInvoiceIDs != null && SpreadAcrossInvoiceIDs.Count > 0) {
                                    foreach (Guid invoiceId in SpreadAcrossInvoiceIDs) {
                                        Invoice invoice = Invoice.App.Get(invoiceId);
                                        // Each spread invoice gets its own full Amount as read
                                        // from the invoice, not the Amount parameter. With spread
                                        // IDs present, InvoicesAndAmounts is ignored.
                                        results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, invoice.InvoiceID, invoice.Amount, ""); //Applying the payment to the selected invoice
                                        if (!results.WasSuccessful)
                                            break;
                                    }
                                } else if (InvoicesAndAmounts != null && InvoicesAndAmounts.Count > 0) {

                                    foreach (KeyValuePair<Guid, Decimal> kvp in InvoicesAndAmounts) {
                                        string invoiceAppliedReason = "";
                                        if (PaymentType == "Adjustment" && Adjustment != null) {
                                            //We need to use the reason as part of the note when applying this payment as an adjustment.
                                            invoiceAppliedReason = Adjustment.Reason;
                                        }

                                        if (kvp.Value != 0)
                                            results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, kvp.Key, kvp.Value, invoiceAppliedReason); //Applying the payment to the selected invoice

                                        if (!results.WasSuccessful)
                                            break;
                                    }

                                } else {
                                    // In the single-invoice case the whole payment Amount goes to
                                    // InvoiceID, with an empty note.
                                    results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, InvoiceID, Amount, ""); //Applying the payment to the selected invoice
                                }

                            }

                            if (results.WasSuccessful) {
                                // This step runs only when a helper returned a payload with a
                                // transaction id. It saves that id onto the payment, which
                                // replaces the TransactionId parameter stored earlier.
                                if (AuthNetFinalizePayload != null && !string.IsNullOrEmpty(AuthNetFinalizePayload.TransactionId)) {

                                    payment.TransactionId = AuthNetFinalizePayload.TransactionId;
                                    results += Payment.App.Update(payment);

                                    if (results.WasSuccessful) {
                                        try {
                                            // The transaction details are fetched on a separate
                                            // thread, so this method does not wait for that
                                            // delayed lookup. The empty catch means a failure to
                                            // start the thread never changes the results.
                                            System.Threading.Thread debitorCreditTransactionThread = new System.Threading.Thread(() => Payment.App.GetAuthnetTransactionDetailsWithDelay(payment.TransactionId, payment.PaymentID));
                                            debitorCreditTransactionThread.Start();
                                        }
                                        catch { }
                                    }
                                }

                                // The out PaymentID is set only on this path, just before the
                                // scope is marked complete.
                                if (results.WasSuccessful) {
                                    PaymentID = payment.PaymentID;

                                    scope.Complete();
                                }
                            }
                        }

                        // Returning inside the using block disposes the scope after this point.
                        // That commit or rollback happens after the results are chosen.
                        return results;
                    }
                }

                /// <summary>
                /// This mirrors ApplyNewPaymentToInvoice but never calls a payment gateway. Card
                /// and eCheck data are saved directly with Payment.App.Update followed by the type
                /// record's Update. A saved method is recorded by its ExternalPaymentProfileID
                /// alone. There is no spread list, and zero amounts in InvoicesAndAmounts are still
                /// applied.
                /// </summary>
                public static ValidationResultCollection ApplyExistingPaymentToInvoice(decimal Amount, Guid InvoiceID, Guid? ParentID, int? ParentSystemClassID, string PaymentType,
                    PaymentTypeCheck ByCheck, PaymentTypeCreditCard.Full ByCard, PaymentTypeCash ByCash, PaymentTypeOther ByOther, PaymentTypeAdjustment Adjustment, PaymentTypeAch.Full ByAch, Nullable<DateTime> PaymentDate,
                    string TransactionId, out Guid? PaymentID, Guid? ExternalPaymentProfileID, Dictionary<Guid, decimal> InvoicesAndAmounts) {
                    PaymentID = null;

                    using (TransactionScope scope = TransactionHelper.NewReadCommitted()) {
                        ValidationResultCollection results = ValidationResultCollection.Success;

                        // Unlike the new-payment path, no spread list exists to fall back on, so
                        // InvoiceID must name a real invoice whenever the owner is not supplied.
                        if (!ParentID.HasValue || !ParentSystemClassID.HasValue) {
                            Invoice invoice = Invoice.App.Get(InvoiceID);
                            ParentID = invoice.OwnerID;
                            ParentSystemClassID = invoice.OwnerSystemClassID;
                        }

                        if (!ParentID.HasValue)
                            results.AddResult(ValidationResult.Exception("A ParentID was not provided and once could not be derived from the Invoice!"));

                        if (!ParentSystemClassID.HasValue)
                            results.AddResult(ValidationResult.Exception("A ParentSystemClassID was not provided and once could not be derived from the Invoice!"));

                        if (results.WasSuccessful) {
                            // No offline flag is taken here. Any "eCheck" or "Credit Card" payment
                            // is therefore dated with the client's current time, even when
                            // PaymentDate is given.
                            if (PaymentType == "eCheck" || PaymentType == "Credit Card" || !PaymentDate.HasValue)
                                PaymentDate = ClientSettingsHelper.ClientNow();

                            Payment.Full payment = new Payment.Full(New());
                            payment.PaymentType = PaymentType;
                            payment.ParentID = ParentID.Value;
                            payment.ParentSystemClassID = ParentSystemClassID.Value;
                            payment.PaymentDate = PaymentDate.ToProperString();
                            payment.Amount = Amount;
                            payment.TransactionId = TransactionId;

                            if (PaymentType == "Check") {
                                if (ByCheck == null)
                                    throw new Exception("A null ByCheck was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeCheck check = PaymentTypeCheck.App.NewWithPaymentID(payment.PaymentID);
                                check.NameOnCheck = ByCheck.NameOnCheck;
                                check.CheckNumber = ByCheck.CheckNumber ?? "";
                                results += SaveWithCheck(payment, check);
                            } else if (PaymentType == "Credit Card") {

                                if (ByCard == null)
                                    throw new Exception("A null ByCard was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeCreditCard.Full card = new PaymentTypeCreditCard.Full(PaymentTypeCreditCard.App.NewWithPaymentID(payment.PaymentID));
                                card.NameOnCard = ByCard.NameOnCard;
                                card.LastFour = ByCard.LastFour;
                                card.CardNumber = ByCard.CardNumber; // If Online Credit Card (not manually entered)
                                card.CVV2 = ByCard.CVV2;
                                card.ExpiryMonth = ByCard.ExpiryMonth;
                                card.ExpiryYear = ByCard.ExpiryYear;
                                card.BillingAddress1 = ByCard.BillingAddress1;
                                card.BillingCity = ByCard.BillingCity;
                                card.BillingRegion = ByCard.BillingRegion;
                                card.BillingPostalCode = ByCard.BillingPostalCode;
                                card.BillingCountryCode = ByCard.BillingCountryCode;
                                // The payment is saved first, then the card record linked to it.
                                // The card is updated only if the payment save succeeded.
                                results += Payment.App.Update(payment);
                                if (results.WasSuccessful) {
                                    card.PaymentID = payment.PaymentID;
                                    results += PaymentTypeCreditCard.App.Update(card);
                                }
                            } else if (PaymentType == "eCheck") {
                                ByAch.PaymentID = payment.PaymentID;
                                results += Payment.App.Update(payment);
                                if (results.WasSuccessful) {
                                    // The caller's ACH object gets a new primary key before
                                    // saving, so each call stores a new ACH row even when the same
                                    // object is passed twice.
                                    ByAch.PaymentTypeAchID = Guid.NewGuid();
                                    ByAch.PaymentID = payment.PaymentID;
                                    results += PaymentTypeAch.App.Update(ByAch);
                                    // Returning here leaves the using block without
                                    // scope.Complete, so the payment saved just above is discarded
                                    // along with the ACH record.
                                    if (!results.WasSuccessful)
                                        return results;
                                }
                            } else if (PaymentType == "Cash") {
                                if (ByCash == null)
                                    throw new Exception("A null ByCash was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeCash cash = PaymentTypeCash.App.NewWithPaymentID(payment.PaymentID);
                                cash.GivenByName = ByCash.GivenByName;
                                cash.TakenByName = ByCash.TakenByName;
                                results += SaveWithCash(payment, cash);

                            } else if (PaymentType == "Other") {
                                if (ByOther == null)
                                    throw new Exception("A null ByOther was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeOther other = PaymentTypeOther.App.NewWithPaymentID(payment.PaymentID);
                                other.OtherPaymentType = ByOther.OtherPaymentType;
                                other.Name = ByOther.Name;
                                other.Note = ByOther.Note;
                                other.AccountNumber = ByOther.AccountNumber;
                                results += SaveWithOther(payment, other);

                            } else if (PaymentType == "Adjustment") {
                                if (Adjustment == null)
                                    throw new Exception("A null Adjustment was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");

                                PaymentTypeAdjustment adjustment = PaymentTypeAdjustment.App.NewWithPaymentID(payment.PaymentID);
                                adjustment.AdjustmentAmount = Adjustment.AdjustmentAmount;
                                adjustment.Reason = Adjustment.Reason;
                                adjustment.ApprovedByPersonID = Adjustment.ApprovedByPersonID;
                                adjustment.ApprovedByOther = Adjustment.ApprovedByOther;
                                adjustment.Comments = Adjustment.Comments;
                                results += SaveWithAdjustment(payment, adjustment);

                            } else if (PaymentType == "Saved Payment Method") {

                                // With no profile ID, the payment is stored as an "Other" type
                                // using fixed placeholder text instead of a saved-method record.
                                if (!ExternalPaymentProfileID.HasValue) {
                                    PaymentTypeOther other = PaymentTypeOther.App.NewWithPaymentID(payment.PaymentID);
                                    other.OtherPaymentType = "Unknown Saved Payment Method";
                                    other.Name = "";
                                    other.Note = "Unknown Saved Payment Method";
                                    other.AccountNumber = "N/A";
                                    results += SaveWithOther(payment, other);
                                } else {
                                    // Only ExternalPaymentProfileID is set on the saved-method
                                    // record. The customer and payment profile fields stay as
                                    // NewWithPaymentID left them.
                                    PaymentTypeExternal external = PaymentTypeExternal.App.NewWithPaymentID(payment.PaymentID);
                                    external.ExternalPaymentProfileID = ExternalPaymentProfileID.Value;
                                    results += Payment.App.Update(payment);
                                    if (results.WasSuccessful) {
                                        results += PaymentTypeExternal.App.Update(external);
                                        if (!results.WasSuccessful)
                                            return results;
                                    }

                                }

                            } else
                                results.AddResult(ValidationResult.Exception("An unknown PaymentType was provided to ApplyNewPaymentToInvoice! (" + PaymentType + ")"));

                            PaymentID = payment.PaymentID;

                            if (results.WasSuccessful) {
                                // Every entry is applied, including zero amounts. For the
                                // adjustment type, the adjustment Reason becomes the note on each
                                // application.
                                if (InvoicesAndAmounts != null && InvoicesAndAmounts.Count > 0) {

                                    foreach (KeyValuePair<Guid, Decimal> kvp in InvoicesAndAmounts) {
                                        string invoiceAppliedReason = "";
                                        if (PaymentType == "Adjustment" && Adjustment != null) {
                                            //We need to use the reason as part of the note when applying this payment as an adjustment.
                                            invoiceAppliedReason = Adjustment.Reason;
                                        }
                                        results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, kvp.Key, kvp.Value, invoiceAppliedReason); //Applying the payment to the selected invoice
                                        if (!results.WasSuccessful)
                                            break;
                                    }

                                } else {
                                    results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, InvoiceID, Amount, ""); //Applying the payment to the selected invoice
                                }

                                // The scope completes only after every invoice application
                                // succeeded. Any failure above leaves it uncompleted, and disposal
                                // rolls it back.
                                if (results.WasSuccessful)
                                    scope.Complete();
                            }
                        }

                        return results;
                    }
                }

                /// <summary>
                /// This uses the amount the caller gives, sends the confirmation email, and dates
                /// the payment by ApplyAutoPayment's own fallback.
                /// </summary>
                public static ValidationResultCollection ApplyAutoPaymentAndSendConfirmation(Guid InvoiceID, decimal PaymentAmount) {
                    return ApplyAutoPayment(InvoiceID, PaymentAmount, true, null);
                }
                /// <summary>
                /// The amount comes from the first waiting auto-payment whose InvoiceID matches. A
                /// non-empty OverridePaymentDate becomes the payment date.
                /// </summary>
                public static ValidationResultCollection ApplyAutoPaymentAndSendConfirmationWithDate(Guid InvoiceID, string OverridePaymentDate) {
                    var dataSource = PaymentAutoInformationOther.App.GetWaitingAutoPayments().PagedData.Where(x => x.InvoiceID == InvoiceID);
                    var Amount = dataSource.FirstOrDefault();
                    return ApplyAutoPayment(InvoiceID, Amount.PaymentAmount, true, OverridePaymentDate);
                }
                /// <summary>
                /// This is the same lookup as the method above, but no confirmation email is sent.
                /// </summary>
                public static ValidationResultCollection ApplyAutoPaymentWithDate(Guid InvoiceID, string OverridePaymentDate) {
                    var dataSource = PaymentAutoInformationOther.App.GetWaitingAutoPayments().PagedData.Where(x => x.InvoiceID == InvoiceID);
                    var Amount = dataSource.FirstOrDefault();
                    return ApplyAutoPayment(InvoiceID, Amount.PaymentAmount, false, OverridePaymentDate);

                }
                /// <summary>
                /// The invoice must carry an AutoPaymentInformationID pointing to an existing
                /// PaymentAutoInformationOther record. Its account fields become an "Other" payment
                /// type. The payment is saved and applied to the invoice in one scope. The email
                /// step runs only after that scope is disposed, so a failed email cannot undo the
                /// payment.
                /// </summary>
                public static ValidationResultCollection ApplyAutoPayment(Guid InvoiceID, decimal PaymentAmount, bool SendConfirmationEmailToDonations, string OverridePaymentDate) {
                    ValidateParameter.EnsureGuidIsNotEmpty<App>(InvoiceID, "InvoiceID", "ApplyAutoPayment", true);
                    // Zero and negative amounts throw before any lookup, so no record is created
                    // for them.
                    if (PaymentAmount <= 0m)
                        throw new Exception("Please provide an amount greater than zero!");

                    Invoice.Full invoice = Invoice.App.GetFull(InvoiceID);
                    if (invoice == null)
                        throw new Exception("The invoice does not exist!");

                    Guid? AutoPaymentInformationId = invoice.AutoPaymentInformationID;
                    if (!AutoPaymentInformationId.HasValue)
                        throw new Exception("An invoice was sent into ApplyAutoPayment which does not have AutoPaymentInformationID!");

                    PaymentAutoInformationOther aut = PaymentAutoInformationOther.App.Get(AutoPaymentInformationId.Value);
                    if (aut == null)
                        throw new Exception("The PaymentAutoInformatonOther record does not exist for Invoice! (" + InvoiceID.ToString() + ")");


                    // This waiting auto-payment entry is used only for its due date. The amount
                    // still comes from PaymentAmount.
                    var dataSource = PaymentAutoInformationOther.App.GetWaitingAutoPayments().PagedData.Where(x => x.InvoiceID == InvoiceID);
                    var Amount = dataSource.FirstOrDefault();

                    // The date is picked in order: the override, then the waiting entry's
                    // PaymentDue, then the client's current time. Example: no override and no
                    // waiting entry give ClientNow().
                    string paymentDate = !string.IsNullOrEmpty(OverridePaymentDate) ? OverridePaymentDate : (Amount != null ? Amount.PaymentDue.ToProperString() : null);

                    if (string.IsNullOrEmpty(paymentDate))
                        paymentDate = ClientSettingsHelper.ClientNow().ToProperString();


                    // Here the plain Payment from New() is saved directly, with no Full wrapper.
                    Payment payment = New();
                    payment.Amount = PaymentAmount;
                    payment.PaymentType = "Other";
                    payment.PaymentDate = paymentDate;
                    // When the invoice belongs to a family, the payment is owned by the family,
                    // with the Family system class id. Otherwise it uses the invoice's owner pair.
                    payment.ParentID = invoice.FamilyID.HasValue ? invoice.FamilyID.Value : invoice.OwnerID;
                    payment.ParentSystemClassID = invoice.FamilyID.HasValue ? new Family().GetSystemClassId() : invoice.OwnerSystemClassID;


                    // The type record is linked to the payment by setting PaymentID by hand, since
                    // plain New() is used rather than NewWithPaymentID.
                    PaymentTypeOther other = PaymentTypeOther.App.New();
                    other.PaymentID = payment.PaymentID;
                    other.AccountNumber = aut.AccountNumber;
                    other.OtherPaymentType = aut.OtherPaymentType;
                    other.Name = aut.Name;
                    other.Note = aut.Note;


                    // Up to this point the method throws on bad input. From here on, failures are
                    // collected in results instead.
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    Donation.Full foundDonation = null;

                    using (TransactionScope scope = TransactionHelper.NewReadCommitted()) {
                        results += SaveWithOther(payment, other);

                        if (results.WasSuccessful) {
                            results += PaymentAppliedToInvoice.App.ApplyPaymentToInvoice(payment.PaymentID, InvoiceID, PaymentAmount, "");

                            if (results.WasSuccessful) {
                                // Only the first donation for the invoice is checked, and only
                                // after the payment has been applied.
                                foundDonation = Donation.App.GetByInvoiceID(InvoiceID).FirstOrDefault();
                                if (foundDonation != null) {
                                var amountPaid = foundDonation.AmountPaid;
                                var donationAmount = foundDonation.Amount;

                                // The pledge is completed only when AmountPaid equals Amount
                                // exactly. A paid amount below or above the donation amount leaves
                                // it open. On success the results message reports the donation
                                // amount formatted as currency.
                                if (amountPaid == donationAmount) {
                                    results += Donation.App.CompletePledge(foundDonation.DonationID);
                                    if (results.WasSuccessful) {
                                        results.Message = string.Format("The payment of {0:C2} was applied.  The Open Pledge is now paid off in full and has been converted to a Completed Pledge.", foundDonation.Amount);
                                    }
                                }
                                }
                            }

                        }

                        // The save, the invoice application and any pledge completion commit
                        // together or not at all.
                        if (results.WasSuccessful)
                            scope.Complete();
                    }

                    // This runs outside the transaction. It sends the email only when the payment
                    // committed and the caller asked for it, and only if a donation exists for the
                    // invoice.
                    if (results.WasSuccessful && SendConfirmationEmailToDonations) {
                        Donation.Full donation = Donation.App.GetForInvoice(InvoiceID);
                        if (donation != null) {
                            try {
                                // The template id comes from a client setting that may be null.
                                // Any exception from reading it or sending the email is swallowed,
                                // so results stay successful.
                                var autopayEmailSettingBase = ClientSettingBase<System.Guid?, DonationExternalPaymentConfirmationEmailTemplateID>.GetValue();
                                Donation.App.SendPaymentMadeConfirmationEmailForDonation(donation.DonationID, autopayEmailSettingBase);

                            }
                            catch (Exception) {
                            }
                        }
                    }
                    return results;
                }

                #region Generator additions


                /// <summary>
                /// Null arguments throw. Every other failure, including exceptions thrown by the
                /// updates, is returned as a failed ValidationResultCollection built from the
                /// exception message.
                /// </summary>
                public static ValidationResultCollection SaveWithCheck(Payment payment, PaymentTypeCheck check) {
                    if (payment == null)
                        throw new Exception("Cannot save a payment when the payment is NULL!");
                    if (check == null)
                        throw new Exception("Cannot save a payment with check when the check is NULL!");

                    ValidationResultCollection results = ValidationResultCollection.Success;
                    try {
                        // The check record is saved only after the payment, and it takes the
                        // payment's ID, so it cannot point at a different payment. Without both
                        // saves succeeding, Complete is never called.
                        using (TransactionScope scope = TransactionHelper.NewReadCommitted()) {
                            results += Payment.App.Update(payment);
                            if (results.WasSuccessful) {
                                check.PaymentID = payment.PaymentID;
                                results += PaymentTypeCheck.App.Update(check);
                            }

                            if (results.WasSuccessful)
                                scope.Complete();
                        }
                    } catch (Exception ex) {
                        // Any earlier partial results are replaced by a single exception result
                        // carrying the message.
                        results = ValidationResultCollection.CreateException(ex.Message);
                    }

                    return results;
                }

                #endregion

                #endregion //Database Services
            }

        }
    }
}
