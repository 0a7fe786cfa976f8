/*
 * Builds the invoice screen's actions: setting up payment plans with an immediate card or eCheck
 * charge, producing an invoice PDF for download, applying a credit memo to other invoices,
 * creating a credit memo, and saving an invoice with its line rows and an optional copied payment
 * schedule. Each property getter returns a new ActionConfiguration whose Method lambda reads
 * request values from the parameter bag p and returns either a ValidationResultCollection or a
 * ResultConfiguration. The three writing lambdas run inside a read-committed transaction, merge
 * step results with +=, check WasSuccessful before later steps and call tran.Complete only when
 * the merged collection succeeded. The PDF action instead passes PdfGenerationData from its Method
 * to its download delegates.
 */
#region Using

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.ClientSettings;
using System.Web.Hosting;
using System.Text;
using System.Transactions;

#endregion

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This UI type class inherits CrudViewBase
    /// It contains validation methods and action configurations
    /// Those action configurations specifiy how the controller should pass data to the repository
    /// </summary>
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, Data.tw_Invoice, Guid>
    {
        #region Action Configurations

        /// <summary>
        /// Saves the selected payment plans and charges, in one payment, every positive invoice
        /// balance on them plus any processing fee and user-paid collection invoices created here;
        /// it can also save the payment method and attach it to the plans.
        /// </summary>
        public ActionConfiguration DoSetupPaymentPlan
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DoSetupPaymentPlan",
                    Label = LabelConfiguration.TextAndIcon("Save Payment Plan", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(Invoice) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // All database work below shares this transaction; any return before
                        // tran.Complete leaves it uncommitted, so fee invoices, plan updates and
                        // the payment are not kept.
                        using (var tran = TransactionHelper.NewReadCommitted())
                        {
                            // Starts as a success collection; later results are merged into it
                            // with +=, so one failed step turns WasSuccessful false for every
                            // check that follows.
                            var validationResult = ValidationResultCollection.Success;
                            // Both inputs are required; a missing value throws instead of
                            // returning a validation message.
                            PaymentOptionsShape paymentOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null) ?? throw new Exception("Unable to locate payment record");
                            List<PaymentPlan.Full> paymentPlans = p.GetValueOr<List<PaymentPlan.Full>>("PaymentPlans", null) ?? throw new Exception("No Payment Plans");
                            var useCart = p.GetValueOr<bool?>("Confirmed", null);
                            var paymentType = p.GetValueOr<string>("SelectedPaymentType", null);
                            // The first invoice of the first plan is the invoice the payment is
                            // recorded against and whose number is passed on, even when several
                            // plans and invoices are charged.
                            var invoice = paymentPlans.Select(x => x.PaymentPlanInvoices.FirstOrDefault()).FirstOrDefault();
                            var processingFeeMap = new Dictionary<Guid, decimal>();

                            // The logged-in person supplies the name and PersonID for fee invoices
                            // and owns any saved customer profile.
                            var loggedInPerson = Person.App.GetLoggedInPerson();
                            // The family comes from the first plan only; every invoice on every
                            // plan is then checked against it below.
                            var family = Family.App.GetFull(paymentPlans.Select(x => x.FamilyID).FirstOrDefault());
                            if (family == null)
                            {
                                validationResult.AddResult("", "Error reconciling Account Information");
                                return validationResult;
                            }

                            //resolve payment profile
                            ExternalPaymentProfile.Full externalPaymentProfileFull = null;
                            // For a stored payment method, the customer and payment profile IDs
                            // are copied from the stored profile into paymentOptions so the charge
                            // below uses them.
                            if (paymentOptions.OnlinePaymentType == "Saved Payment Method" &&
                                paymentOptions.ExternalPaymentProfileID.HasValue)
                            {

                                externalPaymentProfileFull = Common.Lib.Application.GalsanexCrudApplicationLogic<ExternalPaymentProfile, Data.tw_ExternalPaymentProfile, ExternalPaymentProfile.Full, Guid, ExternalPaymentProfile.App>.GetFull(paymentOptions.ExternalPaymentProfileID.Value);
                                paymentOptions.CustomerProfileID = externalPaymentProfileFull.CustomerProfileID;
                                paymentOptions.PaymentProfileID = externalPaymentProfileFull.PaymentProfileID;
                            }

                            // Each plan contributes its invoice balances and possibly a processing
                            // fee invoice and a collection invoice to processingFeeMap, which
                            // holds every amount to charge keyed by invoice ID.
                            foreach (var paymentPlan in paymentPlans)
                            {
                                var invoiceMap = new Dictionary<string, decimal>();

                                foreach (var invoiceFull in paymentPlan.PaymentPlanInvoices)
                                {
                                    // A mismatch is recorded but the loop goes on; the error stops
                                    // the action at the WasSuccessful check after the loop, before
                                    // any charge.
                                    if (invoiceFull.FamilyID != family.FamilyID)
                                        validationResult.AddResult("", "Family Mismatch");
                                    // Invoices with no or zero balance are neither charged nor
                                    // counted toward the fee base.
                                    if (invoiceFull.TotalDue.GetValueOrDefault() > 0)
                                    {
                                        // An InvoiceID may appear only once across all plans; a
                                        // repeat makes Dictionary.Add throw.
                                        processingFeeMap.Add(invoiceFull.InvoiceID, invoiceFull.TotalDue.Value);
                                        // invoiceMap is per plan and keyed by invoice number; it
                                        // is both the fee base passed to
                                        // CreateProcessingFeeInvoice and, summed, the base for the
                                        // collection fee check.
                                        invoiceMap.Add(invoiceFull.InvoiceNumber, invoiceFull.TotalDue.Value);
                                    }
                                }

                                // No fee invoice is created for a plan with nothing due.
                                if (invoiceMap.Count > 0)
                                {
                                    var processingFeeInvoice = PaymentPlanPolicy.App.CreateProcessingFeeInvoice(
                                        PaymentPlanPolicyID: paymentPlan.PaymentPlanPolicyID.Value,
                                        PaymentType: paymentType,
                                        ExternalPaymentProfileID: paymentOptions.ExternalPaymentProfileID,
                                        PersonID: loggedInPerson.PersonID,
                                        InvoiceNumbersAndAmountsForPercentage: invoiceMap,
                                        Firstname: loggedInPerson.Firstname,
                                        Lastname: loggedInPerson.Lastname,
                                        FamilyID: paymentPlan.FamilyID,
                                        PaymentPlanID: paymentPlan.PaymentPlanID);

                                    // A null result adds nothing to the charge. Example: balances
                                    // 100.00 and 50.00 with a fee invoice of 4.50 put 154.50 into
                                    // processingFeeMap.
                                    if (processingFeeInvoice != null)
                                        processingFeeMap.Add(processingFeeInvoice.InvoiceID, processingFeeInvoice.Amount);
                                }

                                // The collection fee applies only to plans with no stored payment
                                // profile yet; a fee computed as zero from the flat fee,
                                // percentage and the plan's summed balance skips it.
                                if (!paymentPlan.ExternalPaymentProfileID.HasValue)
                                {
                                    //check if the payment plan offers collection transaction if failed to charge
                                    if (PaymentPlanPolicy.App.CalculateFee(
                                          paymentPlan.CollectionTransactionFlatFee,
                                          paymentPlan.CollectionTransactionPercentage,
                                          invoiceMap.Sum(x => x.Value)) > 0)
                                    {
                                        // Filled by CreateInvoiceForPaymentPlan through the out
                                        // parameter; it stays null when no invoice is made.
                                        Invoice invoiceResult = null;
                                        var paymentPlanPolicy = PaymentPlanPolicy.App.GetFull(paymentPlan.PaymentPlanPolicyID.Value);
                                        validationResult += PaymentPlan.App.CreateInvoiceForPaymentPlan(out invoiceResult,
                                            family,
                                            paymentPlanPolicy,
                                            paymentPlan,
                                            invoiceMap.Sum(x => x.Value),
                                            externalPaymentProfileFull, invoice.InvoiceNumber);
                                        // The collection invoice is added to today's charge only
                                        // when the policy's collection code says the user pays it;
                                        // otherwise it is created but not charged here.
                                        if (validationResult.WasSuccessful && invoiceResult != null && PaymentPlanPolicyCollectionCodePickList.IsUserPaysCollectionCode(paymentPlanPolicy.CollectionCode))
                                            processingFeeMap.Add(invoiceResult.InvoiceID, invoiceResult.Amount);
                                    }
                                }
                            }

                            // Stops before any money moves when a family mismatch or a collection
                            // invoice failure was recorded.
                            if (!validationResult.WasSuccessful)
                                return validationResult;
                            // Stays null when nothing is charged, which later skips both
                            // finalizing and voiding.
                            FinalizeAuthNetTransactionPayload newPaymentFull = null;
                            // Passed by ref to GetOrCreateWithPaymentObject; its Transaction
                            // receives the error list at the end if the action fails.
                            AuthnetCustomerProfileTransaction authnetCustomerProfileTransaction = new AuthnetCustomerProfileTransaction();
                            // A payment is taken only when the combined amount is positive;
                            // validationResult is replaced, not merged, by its result.
                            if (processingFeeMap.Sum(x => x.Value) > 0)
                            {
                                //create payment and payment fully
                                validationResult = Payment.App.ApplyNewPaymentToInvoice(
                                    out newPaymentFull, // Will be Null if Failed
                                     processingFeeMap.Sum(x => x.Value),
                                    InvoiceID: invoice.InvoiceID,
                                    ParentID: invoice.OwnerID,
                                    ParentSystemClassID: invoice.OwnerSystemClassID,
                                    PaymentType: paymentOptions.OnlinePaymentType,
                                    ByCheck: null,
                                    ByCard: paymentOptions.AsPaymentTypeCreditCardFull,
                                    ByCash: null,
                                    ByOther: null,
                                    Adjustment: null,
                                    ByAch: paymentOptions.AsOnlineECheck,
                                    PaymentDate: DateTime.Now,
                                    TransactionId: "",
                                    Description: "Description",
                                    ByExternal: paymentOptions.AsPaymentTypeExternalFull,
                                    InvoicesAndAmounts: processingFeeMap,
                                    InvoiceNumber: invoice.InvoiceNumber);
                            }

                            // Set by GetOrCreateWithPaymentObject when a new payment method is
                            // saved for later.
                            ExternalPaymentProfile.Full externalPaymentProfileCreated = null;

                            // Saving for later applies only to new Credit Card or eCheck entries
                            // and only after the charge step succeeded.
                            if (validationResult.WasSuccessful &&
                                paymentOptions.SavePaymentMethodForLater &&
                                (paymentOptions.OnlinePaymentType == "Credit Card" || paymentOptions.OnlinePaymentType == "eCheck"))
                            {
                                //save the payment method for later use
                                validationResult += ExternalCustomerProfile.App.GetOrCreateWithPaymentObject(
                                    ref authnetCustomerProfileTransaction,
                                    loggedInPerson.PersonID,
                                    paymentOptions,
                                    out externalPaymentProfileCreated);

                                // On success paymentOptions is switched to the saved profile, so
                                // the plan loop below stores its ID on each plan.
                                if (validationResult.WasSuccessful)
                                {
                                    // A successful call that returns no profile is still treated
                                    // as a failure, which voids the charge below.
                                    if (externalPaymentProfileCreated == null)
                                    {
                                        validationResult.AddResult("", "Could not find the saved payment profile");
                                    }
                                    else
                                    {
                                        // After this, paymentOptions reads like a chosen saved
                                        // method for the rest of the action.
                                        paymentOptions.ExternalPaymentProfileID = externalPaymentProfileCreated?.ExternalPaymentProfileID;
                                        paymentOptions.OnlinePaymentType = "Saved Payment Method";
                                        paymentOptions.PaymentProfileID = externalPaymentProfileCreated.PaymentProfileID;
                                        paymentOptions.CustomerProfileID = externalPaymentProfileCreated.CustomerProfileID;
                                    }
                                }
                            }

                            //update payment plans if we have an associated external payment profile
                            foreach (var paymentPlan in paymentPlans)
                            {
                                // Plans are updated only when a profile ID exists, from either a
                                // chosen saved method or one just saved; they are then marked as
                                // not paid offline.
                                if (paymentOptions.ExternalPaymentProfileID != null)
                                {
                                    paymentPlan.ExternalPaymentProfileID = paymentOptions.ExternalPaymentProfileID;
                                    paymentPlan.IsPaidOffline = false;
                                    validationResult += PaymentPlan.App.Update(paymentPlan);
                                }
                            }

                            // The charge is finalized only if every step after it also succeeded;
                            // otherwise the pending transaction is voided, so a failed plan update
                            // or profile save does not leave money taken.
                            if (newPaymentFull != null)
                            {
                                if (validationResult.WasSuccessful)
                                {
                                    validationResult += Payment.App.FinalizeAuthnetTransaction(newPaymentFull);
                                }
                                else
                                {
                                    // The void's result is not merged, so validationResult still
                                    // carries the error that caused it.
                                    Payment.App.VoidAuthnetTransaction(newPaymentFull);
                                }
                            }



                            // Copies the failure messages onto the customer profile transaction so
                            // they travel with it; the ?? below creates its Result list when none
                            // exists yet.
                            if (!validationResult.WasSuccessful &&
                                authnetCustomerProfileTransaction != null &&
                                authnetCustomerProfileTransaction.Transaction != null)
                            {
                                authnetCustomerProfileTransaction.Transaction.Result = authnetCustomerProfileTransaction.Transaction.Result ?? new ValidationResultCollection();
                                authnetCustomerProfileTransaction.Transaction.Result += validationResult;
                            }
                            // Only a fully successful run commits; otherwise disposing tran
                            // discards the writes.
                            if (validationResult.WasSuccessful)
                                tran.Complete();


                            return validationResult;
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Creates the invoice PDF and downloads it to the client
        /// </summary>
        public ActionConfiguration DownloadAsPdf
        {
            // The three delegates share one PdfGenerationData: Method puts it in
            // ResultConfiguration.Data, GetDownloadData turns it into the file content, and the
            // templating lambda reads it from the Data parameter to supply values such as
            // PublicDisplayTitle for the filename.
            get
            {
                var action = new ActionConfiguration
                {
                    Command = "DOWNLOADASPDF",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    DownloadFilename = "{{PublicDisplayTitle}}.pdf",
                    GetDownloadData = (ResultConfiguration result) =>
                    {
                        // The cast throws if Data holds any other type, so Method must return the
                        // PDF data in a ResultConfiguration.
                        PdfGenerationData pdfData = (PdfGenerationData)result.Data;
                        return pdfData.GetPdfContent();
                    },
                    IsFileDownload = true,
                    DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod((p) =>
                    {
                        PdfGenerationData pdfData = (PdfGenerationData)p.GetValueOr<object>("Data", null);
                        return pdfData.GenerateArgsForPdfGeneration();
                    }),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                        // Without an InvoiceID nothing is generated and the user gets a message
                        // instead of a file.
                        if (invoiceID == null)
                            return new ValidationResultCollection("", "Unable to do this action. You may select the next record and try again.");

                        var result = CreateInvoicePdf(invoiceID.Value);

                        // A failed generation, or a successful one without PDF data, returns the
                        // result collection so no download starts.
                        if (result.Success && result.PdfData != null)
                        {
                            ResultConfiguration resultConfig = new ResultConfiguration();
                            resultConfig.Data = result.PdfData;
                            return resultConfig;
                        }
                        else
                            return result.ResultCollection;
                    })
                };
                return action;
            }
        }

        /// <summary>
        /// Moves credit from the selected credit memo to the chosen invoices by recording a
        /// zero-amount Adjustment payment with one applied row per invoice plus a negative row for
        /// the memo, so the rows net to zero.
        /// </summary>
        public ActionConfiguration DoApplyCredit
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DoApplyCredit",
                    Label = LabelConfiguration.TextAndIconAndQtip("Apply Credit", "tw-icon-apply", "Apply the credit from this credit memo to the selected invoices using the schedule feature selected."),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    Close = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var validationResult = ValidationResultCollection.Success;
                        StringBuilder creditReceived = new StringBuilder();
                        // Each selected invoice carries the user's AmountToApply; amounts are
                        // rechecked against the database below.
                        var invoicesSelected = p.GetValueAsListOrNull<Invoice.Full>("SelectedInvoices");
                        var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                        if (invoiceID == null)
                        {
                            validationResult.AddResult("", "Unable to find Credit Memo Record");
                            return validationResult;
                        }
                        Invoice.Full creditMemo = Invoice.App.GetPaymentInformation(invoiceID.Value);
                        // Only credit memos can be applied; any other invoice ends the action
                        // here.
                        if (!creditMemo.IsCreditMemo)
                        {
                            validationResult.AddResult("", "This is not a credit memo");
                            return validationResult;
                        }
                        // The total includes every selected row, also rows skipped below for zero
                        // or negative amounts.
                        var amountCredited = invoicesSelected.Sum(x => x.AmountToApply);
                        // Compared as absolute values because the memo's StillDue may be negative.
                        // Example: StillDue -100.00 and rows of 70.00 and 50.00 total 120.00,
                        // which is rejected.
                        if (Math.Abs(amountCredited) > Math.Abs(creditMemo.StillDue.GetValueOrDefault()))
                        {
                            validationResult.AddResult("", "Amount to credit is more than the available amount on the credit memo");
                            return validationResult;
                        }
                        var scheduleChoice = p.GetValueOr<string>("ScheduleChoice", null);
                        var invoicesAndAmountsMap = new Dictionary<Guid, decimal>();

                        // The memo gets the whole credited total as a negative amount, which the
                        // invoice rows must balance. Example: rows 30.00 and 20.00 give -50.00 for
                        // the memo and +30.00, +20.00 for the invoices, summing to zero.
                        invoicesAndAmountsMap.Add(creditMemo.InvoiceID, Math.Abs(amountCredited) * -1);
                        // The share is the credited total over the memo's full Amount. Example:
                        // 50.00 applied from a memo of -200.00 prints 25.00%.
                        creditReceived.Append($"{Math.Abs(amountCredited):C} from Credit Memo {creditMemo.InvoiceNumber} ({Math.Abs(amountCredited / creditMemo.Amount):P2}) applied as payment: ");
                        validationResult.Message += $"Invoice Number {creditMemo.InvoiceNumber} Applied Payment of {Math.Abs(amountCredited) * -1:C}. ";
                        // Every row is checked so all errors are reported together; failing rows
                        // are skipped but make WasSuccessful false.
                        foreach (var invoice in invoicesSelected)
                        {
                            if (invoice.AmountToApply <= 0)
                                continue;
                            // Reads the decimal's scale (byte 2 of the flags word) and rejects
                            // amounts stored with more than two decimal places, such as 12.345; an
                            // entry stored as 12.500 also has scale 3 and is rejected.
                            if (BitConverter.GetBytes(decimal.GetBits(invoice.AmountToApply)[3])[2] > 2)
                            {
                                validationResult.AddResult("", $"For Invoice {invoice.InvoiceNumber}, please enter only two decimal places max. {invoice.AmountToApply} is an invalid amouont");
                                continue;
                            }
                            var invoiceFromDatabase = Invoice.App.GetPaymentInformation(invoice.InvoiceID);
                            // The database balance is used, not the client's copy, so an invoice
                            // paid since the screen loaded cannot be overpaid.
                            if (invoiceFromDatabase.StillDue < invoice.AmountToApply)
                            {
                                validationResult.AddResult("", $"Invoice {invoiceFromDatabase.InvoiceNumber} only has {invoiceFromDatabase.StillDue:C} oustanding, Apply less than {invoice.AmountToApply:C}");
                                continue;
                            }
                            invoicesAndAmountsMap.Add(invoice.InvoiceID, Math.Abs(invoice.AmountToApply));
                            creditReceived.Append($"{Math.Abs(invoice.AmountToApply):C} to invoice {invoiceFromDatabase.InvoiceNumber} ({invoiceFromDatabase.InvoiceDescription}), ");
                            validationResult.Message += $"Invoice Number {invoice.InvoiceNumber} Applied Payment of {invoice.AmountToApply:C}. ";
                        }

                        // Any row error ends the action before the transaction starts, so nothing
                        // is written.
                        if (!validationResult.WasSuccessful)
                            return validationResult;

                        //create a payment and a scheduled item
                        using (var tran = TransactionHelper.NewReadCommitted())
                        {
                            // A nonzero sum arises when some selected row had zero or a negative
                            // amount. Example: rows 40.00 and -10.00 give a memo entry of -30.00
                            // but only +40.00 for invoices, sum 10.00. The error keeps tran from
                            // completing.
                            if (invoicesAndAmountsMap.Sum(x => x.Value) != 0)
                            {
                                validationResult.AddResult("", "Error adding up the amounts to apply.");
                            }

                            // New() supplies the generated PaymentID, audit fields and
                            // TransactionId; the saved payment itself is a zero-amount Adjustment
                            // that only anchors the applied rows.
                            var emptyPayment = Payment.App.New();
                            // The payment belongs to the memo's family when it has one, otherwise
                            // to the memo's owner and its system class.
                            var paymentEmptyFull = new Payment
                            {
                                Amount = 0,
                                Created = emptyPayment.Created,
                                CreatedBy = emptyPayment.CreatedBy,
                                Modified = emptyPayment.Modified,
                                ModifiedBy = emptyPayment.ModifiedBy,
                                ParentID = creditMemo.FamilyID != null ? creditMemo.FamilyID.Value : creditMemo.OwnerID,
                                ParentSystemClassID = creditMemo.FamilyID != null ? new Family().GetSystemClassId() : creditMemo.OwnerSystemClassID,
                                PaymentDate = ClientSettingsHelper.ClientNow().ToProperString(),
                                PaymentID = emptyPayment.PaymentID,
                                PaymentType = "Adjustment",
                                TransactionId = emptyPayment.TransactionId
                            };
                            validationResult += Common.Lib.Application.GalsanexCrudApplicationLogic<Payment, Data.tw_Payment, Payment.Full, Guid, Payment.App>.Update(paymentEmptyFull);

                            // The adjustment record carries the human-readable summary built in
                            // creditReceived, with reason Credit Memo.
                            if (validationResult.WasSuccessful)
                            {
                                var payTypeBlank = PaymentTypeAdjustment.App.New();
                                var payTypeFull = new PaymentTypeAdjustment
                                {
                                    AdjustmentAmount = 0,
                                    ApprovedByOther = payTypeBlank.ApprovedByOther,
                                    ApprovedByPersonID = payTypeBlank.ApprovedByPersonID,
                                    Comments = creditReceived.ToString()?.TrimEnd(new char[] { ',' }),
                                    Created = payTypeBlank.Created,
                                    CreatedBy = payTypeBlank.CreatedBy,
                                    Modified = payTypeBlank.Modified,
                                    ModifiedBy = payTypeBlank.ModifiedBy,
                                    PaymentID = paymentEmptyFull.PaymentID,
                                    PaymentTypeAdjustmentID = payTypeBlank.PaymentTypeAdjustmentID,
                                    Reason = "Credit Memo"
                                };
                                validationResult += Common.Lib.Application.GalsanexCrudApplicationLogic<PaymentTypeAdjustment, Data.tw_PaymentTypeAdjustment, PaymentTypeAdjustment.Full, Guid, PaymentTypeAdjustment.App>.Update(payTypeFull);
                            }

                            // Every map entry, including the memo's negative one, becomes one
                            // applied row on the new payment; the loop stops at the first failure.
                            foreach (var invNumAmount in invoicesAndAmountsMap)
                            {
                                if (!validationResult.WasSuccessful)
                                    break;

                                // With SPREAD_OVER_SCHEDULE, each amount is first spread over that
                                // invoice's schedule as of the payment date; any other choice
                                // skips this.
                                if (scheduleChoice == "SPREAD_OVER_SCHEDULE")
                                    validationResult += Invoice.App.SpreadOverSchedule(invNumAmount.Key, invNumAmount.Value, paymentEmptyFull.PaymentDate.ToDateTime(), true);

                                if (validationResult.WasSuccessful)
                                {
                                    var payAppliedBlank = PaymentAppliedToInvoice.App.New();
                                    var appliedToInvoiceFull = new PaymentAppliedToInvoice
                                    {
                                        Amount = invNumAmount.Value,
                                        Created = payAppliedBlank.Created,
                                        CreatedBy = payAppliedBlank.CreatedBy,
                                        InvoiceID = invNumAmount.Key,
                                        Modified = payAppliedBlank.Modified,
                                        ModifiedBy = payAppliedBlank.ModifiedBy,
                                        Note = $"Credit Applied from {creditMemo.InvoiceNumber} on {paymentEmptyFull.PaymentDate}",
                                        PaymentAppliedToInvoiceID = payAppliedBlank.PaymentAppliedToInvoiceID,
                                        PaymentID = paymentEmptyFull.PaymentID
                                    };
                                    validationResult += Common.Lib.Application.GalsanexCrudApplicationLogic<PaymentAppliedToInvoice, Data.tw_PaymentAppliedToInvoice, PaymentAppliedToInvoice.Full, Guid, PaymentAppliedToInvoice.App>.Update(appliedToInvoiceFull);
                                }
                            }

                            // The payment, adjustment and applied rows are committed together or
                            // not at all.
                            if (validationResult.WasSuccessful)
                            {
                                tran.Complete();
                            }
                        }

                        return validationResult;
                    })
                };
            }
        }

        /// <summary>
        /// Delegates to Invoice.App.CreateCreditMemoFromInvoice; after success the returned
        /// InvoiceID is applied to the parameters and the screen switches to EDIT, with the form
        /// kept open because Close is false.
        /// </summary>
        public ActionConfiguration CreateCreditMemo
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CreateCreditMemo",
                    Close = false,
                    Label = LabelConfiguration.TextAndIcon("Create Credit Memo", "tw-icon-addnewproduct"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(Invoice) },
                    CausesDataChange = true,
                    ApplyParametersOnReturn = new List<string>() { "InvoiceID" },
                    OnSuccessChangeToCommand = "EDIT",
                    Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), nameof(Invoice.App.CreateCreditMemoFromInvoice))
                };
            }
        }


        /// <summary>
        /// Default Save Change
        /// Overrides an implicit click to save
        /// </summary>
        public ActionConfiguration SaveChange
        {
            // Completes the form values (owner, billing address), checks the five line rows, then
            // in one transaction updates the invoice, adds line items and optionally copies a
            // payment schedule.
            get
            {
                return new ActionConfiguration
                {
                    Command = "SaveChange",
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(Invoice) },
                    CausesDataChange = true,
                    ResetDirty = true,
                    Mask = "Saving...",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // OwnerID is taken from PersonID or CompanyID according to the owner's
                        // system class; any other class keeps the OwnerID sent by the form.
                        var ownerSysClassId = p.GetValueOr<int>("OwnerSystemClassID", 0);
                        if (ownerSysClassId == new Person().GetSystemClassId()) p["OwnerID"] = p.GetValueOr<Guid?>("PersonID", null);
                        else if (ownerSysClassId == new Company().GetSystemClassId()) p["OwnerID"] = p.GetValueOr<Guid?>("CompanyID", null);
                        var addressId = p.GetValueOr<Guid?>("AddressID", null);
                        // The chosen address is copied into the billing text fields before Update,
                        // and missing parts become empty strings.
                        if (addressId.HasValue)
                        {
                            var address = Address.App.Get(addressId.Value);
                            p["BillingAddress1"] = address.Address1 ?? "";
                            p["BillingAddress2"] = address.Address2 ?? "";
                            p["BillingCity"] = address.City ?? "";
                            p["BillingRegion"] = address.Region ?? "";
                            p["BillingPostalCode"] = address.PostalCode ?? "";
                            p["BillingCountry"] = address.County ?? "";
                        }
                        var invoiceID = p.GetValueOr<Guid>("InvoiceID", Guid.Empty);
                        // A line row with a description, a rate or a quantity other than the form's 1 (or none) needs its Accounting Item; nothing is saved without it.
                        var missingItems = new ValidationResultCollection();
                        // Row suffixes are "" then 2 to 5. Example: row 3 with Rate 25.00 and no
                        // Accounting Item fails on LineItemAccountingItemID3, while a row with
                        // only quantity 1 passes because 1 is the form's default.
                        foreach (var n in new[] { "", "2", "3", "4", "5" })
                        {
                            var quantity = p.GetValueOr<decimal>("LineItemQuantity" + n, 0m);
                            if (!p.GetValueOr<Guid?>("LineItemAccountingItemID" + n, null).HasValue && (!string.IsNullOrWhiteSpace(p.GetValueOr<string>("LineItemDescription" + n, ""))
                                || p.GetValueOr<decimal>("LineItemRate" + n, 0m) != 0m || (quantity != 0m && quantity != 1m)))
                                missingItems.AddResult("LineItemAccountingItemID" + n, "This is required.");
                        }
                        // Returns before the transaction starts, so neither the invoice nor any
                        // line row is saved when a row is incomplete.
                        if (!missingItems.WasSuccessful) return missingItems;
                        using (var tran = TransactionHelper.NewReadCommitted())
                        {
                            // The invoice is updated first; InvoiceID is Guid.Empty when the form
                            // sends none.
                            var resultCollection = Invoice.App.Update(invoiceID, p);
                            // The new form's line rows (LineItem..., then the same fields ending 2 to 5) become the invoice's line items; a row without an Accounting Item is empty (see above) and left out.
                            foreach (var n in new[] { "", "2", "3", "4", "5" })
                            {
                                var accountingItemID = p.GetValueOr<Guid?>("LineItemAccountingItemID" + n, null);
                                // Rows without an Accounting Item are skipped; once any step
                                // fails, the remaining rows are skipped too.
                                if (!accountingItemID.HasValue || !resultCollection.WasSuccessful) continue;
                                var item = InvoiceLineItem.App.NewWithAccountingItemID(accountingItemID.Value);
                                item.InvoiceID = invoiceID;
                                item.AccountingClassID = p.GetValueOr<Guid?>("LineItemAccountingClassID" + n, null);
                                item.Description = p.GetValueOr<string>("LineItemDescription" + n, "");
                                item.Quantity = p.GetValueOr<decimal>("LineItemQuantity" + n, 0m);
                                item.Rate = p.GetValueOr<decimal>("LineItemRate" + n, 0m);
                                // The total is computed here from the row values. Example:
                                // quantity 3 at rate 12.50 gives 37.50.
                                item.TotalAmount = item.Quantity * item.Rate;
                                // The row's position becomes its order: the unsuffixed row is 1
                                // and rows 2 to 5 keep their suffix.
                                item.Order = n == "" ? 1 : int.Parse(n);
                                resultCollection += InvoiceLineItem.App.Update(item);
                            }
                            // A schedule copied from another invoice (the new form's preview) is stored as Replace Payment Schedule stores one.
                            var copyFromInvoiceID = p.GetValueOr<Guid?>("PaymentScheduleToCopyInvoiceID", null);
                            // A schedule is copied only when everything so far succeeded, a source
                            // invoice was chosen and the schedule choice is
                            // copy-from-another-invoice; the invoice is re-read so the copy sees
                            // the values just saved.
                            if (resultCollection.WasSuccessful && copyFromInvoiceID.HasValue && PaymentScheduleTypeChoicePickList.IsCopyFromAnotherInvoiceChoice(p.GetValueOr<string>("PaymentScheduleTypeChoice", null)))
                                resultCollection += PaymentSchedule.App.NewFromInvoice(Invoice.App.Get(invoiceID), copyFromInvoiceID.Value,
                                    p.GetValueOr<string>("PaymentScheduleDateChoice", DateTime.Now.ToProperString()), p.GetValueOr<bool>("WeightedSchedule", false),
                                    p.GetValueOr<decimal>("RoundToNearest", 0), p.GetValueOr<string>("RoundingChoice", "NORMAL_ROUNDING"));
                            // Only a fully successful save commits the invoice, its line items and
                            // the copied schedule together.
                            if (resultCollection.WasSuccessful) tran.Complete();
                            return resultCollection;
                        }
                    })
                };
            }

        }


        #endregion
    }
}
