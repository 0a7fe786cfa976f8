/*
 * Defines the invoice view's named states; each property returns a StateConfiguration that pairs a
 * command and layout with a label, selection rules and the method producing that state's data.
 * Most lambdas read values from the parameter dictionary p, write results back under keys the
 * layouts read, and return p; others hand off to a named Invoice.App method or return a record or
 * search result directly. The payment-plan setup state collects outstanding invoices, saves
 * unplanned ones to the family's default plan, then builds per-plan and overall ACH, card and
 * collection totals. The credit and attachment states split an amount across selected invoices.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, Guid>
    {
        /// <summary>
        /// Builds the form state that groups a family's outstanding invoices by payment plan and
        /// prices paying them by ACH or card. Selection is optional: with nothing selected the
        /// lambda falls back to every invoice of the current user's family.
        /// </summary>
        public StateConfiguration SetupPaymentPlan
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "SetupPaymentPlan";
                xResult.LayoutCommand = "SetupPaymentPlanForm";
                xResult.Label = LabelConfiguration.TextAndIconAndQtip("Setup Payment Plan", "tw-icon-payment", "Set up automatic payments for the invoices selected");
                // Multi-select is allowed but not required, so the lambda must handle an empty or
                // missing selection.
                xResult.Selection = new SelectionConfiguration { Required = false, EnableOn = false, Type = SelectionType.Multi };
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Get Selected Items if available
                    var invoices = p.GetValueOr<List<Invoice.Full>>("SetupPaymentPlan", null);
                    // A missing key and an empty list are treated alike, so both take the
                    // family-wide lookup.
                    if (invoices == null || invoices.Count == 0)
                    {
                        // If not defined from SelectedItems then look for the underlying invoicess for the Family
                        invoices = Invoice.App.GetFamilyInvoicesForCurrentUser(p.GetQueryModifiers()).PagedData;
                    }
                    var paymentPlanInvoicesExist = false;
                    // Invoices are re-read by ID so the balance and plan fields come from storage
                    // rather than from the posted rows; only those with a positive Balance are
                    // kept.
                    var invoiceIDs = invoices.Select(x => x.InvoiceID).ToList();
                    var handleInvoices = Invoice.App.SearchForIDs(invoiceIDs)
                                                    .Where(x => x.Balance > 0).ToList();
                    // With nothing owing, the form gets only the NoOutstandingInvoices flag and
                    // none of the plan or total keys below.
                    if (handleInvoices.Count == 0)
                    {
                        p["NoOutstandingInvoices"] = true;
                        return p;
                    }
                    // AutoPay or No Payment Plan
                    var alreadyOnAutopay = handleInvoices.Where(x => x.PaymentPlanID.HasValue && x.PaymentPlanExternalPaymentProfileID.HasValue).ToList();
                    // Running totals over all listed plans: invoice subtotal, ACH fees, card fees
                    // and collection transaction fees.
                    var pay_invoice_sum = 0.0M;
                    var fee_sum = 0.0M;
                    var payCCFees = 0.0M;
                    var fee_cta_sum = 0.0M;
                    p["AlreadyOnAutoPay"] = alreadyOnAutopay;
                    p["ShowAlreadyOnAutoPay"] = alreadyOnAutopay.Count > 0;
                    var payment_plan_ids = handleInvoices.Where(x => x.PaymentPlanID.HasValue && !x.PaymentPlanExternalPaymentProfileID.HasValue).Select(x => x.PaymentPlanID.Value).ToList();

                    // ASSIGN Invoices to the Default Payment Plan Model
                    // Assuming that all of the invoices are from the same account (family)
                    if (invoices.Where(x => x.FamilyID.HasValue).Count() == 0)
                        throw new Exception("Unable to locate Account (Family) Record for Invoice");
                    // The family comes from the first invoice carrying one; the check above
                    // guarantees one exists, and the rest are assumed to match it.
                    var familyID = invoices.Where(x => x.FamilyID.HasValue).Select(x => x.FamilyID.Value).FirstOrDefault();

                    // Pull the Family's Payment Plans from the Db
                    var paymentPlans = PaymentPlan.App.GetByFamilyID(familyID).PagedData;

                    // If no plans exist then get the default plan and assign it to those not
                    // pointing to a plan.  If we cloned the default plan, then skip adding THIS 
                    // plan to the grid
                    if (paymentPlans == null || paymentPlans.Count == 0 ||
                        handleInvoices.Where(x => !x.PaymentPlanID.HasValue).Count() > 0)
                    {
                        // Reached both when the family has no plans and when some invoices lack a
                        // plan, so a null list is replaced before the default plan is added.
                        if (paymentPlans == null)
                            paymentPlans = new List<PaymentPlan.Full>();
                        // The default plan is added to the list only if its ID is not already
                        // there, which keeps it from appearing twice.
                        var pp = PaymentPlan.App.GetDefault(familyID);
                        if (!paymentPlans.Select(x => x.PaymentPlanID).Contains(pp.PaymentPlanID))
                            paymentPlans.Add(pp);
                        // Each unplanned invoice is pointed at the default plan and saved at once;
                        // a failed save throws, and saves already made before it stay in place.
                        foreach (var inv in handleInvoices.Where(x => !x.PaymentPlanID.HasValue))
                        {
                            inv.PaymentPlanID = pp.PaymentPlanID;
                            var xs = Invoice.App.Update(inv);
                            if (xs.WasSuccessful)
                                payment_plan_ids.Add(inv.PaymentPlanID.Value);
                            if (!xs.WasSuccessful)
                                throw xs.MakeNiceException();
                        }
                    }

                    // Plans are narrowed to those whose IDs were collected above, so a plan with
                    // no invoice to take is not shown.
                    if (paymentPlans != null)
                    {
                        // Only Payment Plans that will have invoices assigned to them
                        paymentPlans = paymentPlans.Where(x => payment_plan_ids.Contains(x.PaymentPlanID)).ToList();

                        // Foreach payment plan apply invoices to the set
                        foreach (var plan in paymentPlans)
                        {
                            // Matching is done on the in-memory invoices, which already carry the
                            // default plan ID assigned above.
                            plan.PaymentPlanInvoices = handleInvoices.Where(x => x.PaymentPlanID == plan.PaymentPlanID).ToList();
                            if (plan.PaymentPlanInvoices.Count > 0)
                                paymentPlanInvoicesExist = true;

                            // Set once any plan survives the filter; with no plans the key is
                            // never written.
                            p["ForceSavePaymentMethod"] = true;

                            // TOTAL DUE
                            var totalDue = plan.PaymentPlanInvoices.Sum(x => x.TotalDue.GetValueOrDefault());

                            // ACH ================================================
                            var ach_fees = PaymentPlanPolicy.App.CalculateFee(plan.ACHFlatFee, plan.ACHPercentage, totalDue);
                            // The fee summary strings are built from the same flat fee, percentage
                            // and total as the fee amounts, so the text and the numbers agree.
                            plan.ACHFeeSummary = PaymentPlanPolicy.App.BuildFeeString(plan.ACHFlatFee, plan.ACHPercentage, totalDue);

                            // Credit Card ========================================
                            var cc_fees = PaymentPlanPolicy.App.CalculateFee(plan.CreditCardFlatFee, plan.CreditCardPercentage, totalDue);
                            plan.CCFeeSummary = PaymentPlanPolicy.App.BuildFeeString(plan.CreditCardFlatFee, plan.CreditCardPercentage, totalDue);

                            // Collection Transaction =============================
                            var collection_transaction_fees = 0.0M;
                            // Collection Transaction Only Applied to Non_AUTOPAY =
                            if (!plan.ExternalPaymentProfileID.HasValue)
                            {
                                // Only plans without a payment profile get a collection
                                // transaction fee and summary; for autopay plans the fee stays
                                // zero and CTFeeSummary is left unchanged.
                                collection_transaction_fees = PaymentPlanPolicy.App.CalculateFee(plan.CollectionTransactionFlatFee, plan.CollectionTransactionPercentage, totalDue);
                                plan.CTFeeSummary = PaymentPlanPolicyCollectionPerPickList.Summary(plan, totalDue);
                            }
                            // HasFees reflects only ACH and card fees; a plan charging just a
                            // collection fee keeps its existing HasFees value.
                            if (ach_fees > 0 || cc_fees > 0)
                                plan.HasFees = true;

                            // Plans with nothing due add nothing to the totals and keep their
                            // existing PayACHTotal and PayCCTotal. Example: totalDue 200, ACH fee
                            // 2, collection fee 1 gives PayACHTotal 203.
                            if (totalDue > 0)
                            {
                                fee_sum += ach_fees;
                                payCCFees += cc_fees;
                                fee_cta_sum += collection_transaction_fees;

                                plan.PayACHTotal = ach_fees + totalDue + collection_transaction_fees;
                                plan.PayCCTotal = cc_fees + totalDue + collection_transaction_fees;
                                pay_invoice_sum += totalDue;
                            }
                        }
                    }
                    p["PaymentPlans"] = paymentPlans;
                    p["PaySubTotal"] = pay_invoice_sum;
                    p["PayACHFees"] = fee_sum;
                    p["PayCCFees"] = payCCFees;
                    p["PayPlanFees"] = fee_cta_sum;
                    // Overall amounts are summed from the per-plan totals rather than from the
                    // running fee sums, so both must stay in step with the loop above.
                    p["PayACHAmount"] = paymentPlans.Sum(x => x.PayACHTotal);
                    p["PayCCAmount"] = paymentPlans.Sum(x => x.PayCCTotal);
                    p["ShowPaymentInfo"] = paymentPlanInvoicesExist;

                    return p;
                });
                return xResult;
            }
        }
        /// <summary>
        /// Reuses the PortalGrid configuration, replacing only the command and the data method so
        /// it lists invoices by payment plan.
        /// </summary>
        public StateConfiguration ForPaymentPlanPortal
        {
            get
            {
                var xResult = PortalGrid;
                xResult.Command = "ForPaymentPlanPortal";
                xResult.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetByPaymentPlanID");
                return xResult;
            }
        }
        /// <summary>
        /// Second credit step, labelled Next: spreads the available credit over the selected
        /// invoices in their posted order.
        /// </summary>
        public StateConfiguration ApplyCreditTwo
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "ApplyCreditTwo";
                xResult.LayoutCommand = "ApplyCreditTwoForm";
                xResult.Label = LabelConfiguration.TextAndIcon("Next", "tw-icon-next");
                xResult.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Without the ApplyCreditInvoices key the dictionary is returned unchanged and
                    // no amounts are set.
                    var records = p.GetValueAsListOrNullNoArrayList<Invoice.Full>("ApplyCreditInvoices");
                    if (records != null)
                    {
                        // StillDue is read as an absolute value, so a negative remaining balance
                        // still counts as credit to spend.
                        var applyCreditAmount = Math.Abs(p.GetValueOr<decimal>("StillDue", 0));
                        p["AvailableAmount"] = applyCreditAmount;
                        records = records.Where(x => x.Selected).ToList();
                        // Each invoice takes its full remaining amount while credit lasts, then
                        // the remainder, then zero. Example: credit 150 over remaining 100 and 80
                        // gives 100 and 50, leaving 0.
                        foreach (var record in records)
                        {
                            var amountToApply = Math.Abs(record.RemainingAmount.GetValueOrDefault());
                            if (applyCreditAmount >= amountToApply)
                            {
                                record.AmountToApply = amountToApply;
                                applyCreditAmount -= amountToApply;
                            }
                            else
                            {
                                record.AmountToApply = applyCreditAmount;
                                applyCreditAmount = 0;
                            }
                        }
                        p["SelectedInvoices"] = records;
                        // The schedule choice is always preset to applying today.
                        p["ScheduleChoice"] = "APPLY_TODAY";
                    }
                    return p;
                });

                return xResult;
            }
        }
        /// <summary>
        /// First credit step; its data comes entirely from Invoice.App.GetPaymentInformation.
        /// </summary>
        public StateConfiguration ApplyCreditOne
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "ApplyCreditOne";
                xResult.LayoutCommand = "ApplyCreditOneForm";

                xResult.Label = LabelConfiguration.TextAndIcon("Apply Credit", "tw-icon-addnewproduct");
                xResult.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                xResult.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetPaymentInformation");

                return xResult;
            }
        }
        /// <summary>
        /// Sub-form of the first credit step, filled by Invoice.App.GetForCreditMemoApply.
        /// </summary>
        public StateConfiguration ApplyCreditOneSub
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "ApplyCreditOneSub";
                xResult.LayoutCommand = "ApplyCreditOneSubForm";
                xResult.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                xResult.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetForCreditMemoApply");

                return xResult;
            }
        }
        public StateConfiguration IssueRefund
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "IssueRefund";
                xResult.LayoutCommand = "IssueRefundForm";

                xResult.Label = LabelConfiguration.TextAndIcon("Issue Refund", "tw-icon-addnew");
                xResult.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // The lambda returns the parameters untouched; the refund form works only from
                // what the caller passed in.
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return p;
                });
                return xResult;
            }
        }
        /// <summary>
        /// Loads one invoice for editing and fills in the owner and payment flags the form shows;
        /// the invoice is returned in place of the parameter dictionary.
        /// </summary>
        public StateConfiguration Change
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "Change";
                xResult.LayoutCommand = "ChangeForm";
                xResult.Label = LabelConfiguration.TextAndIcon("Change Invoice", "tw-icon-edit");
                xResult.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                xResult.OperatingOnTypes = new List<Type> { typeof(Invoice) };
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // A missing InvoiceID becomes Guid.Empty, which the check below rejects before
                    // any lookup.
                    var invoiceID = p.GetValueOr<Guid>("InvoiceID", Guid.Empty);

                    // Ensure Invoice ID isn't empty
                    ValidateParameter.EnsureGuidIsNotEmpty<InvoiceView>(invoiceID, "InvoiceID", "Change Method", true);

                    // Pull Invoice
                    var invoice = Invoice.App.GetFull(invoiceID);

                    // Pull Payment Applies To
                    var payments = PaymentAppliedToInvoice.App.GetByInvoiceID(invoiceID).PagedData;
                    // HasPayments is only ever set to true here, never cleared.
                    if (payments != null && payments.Count > 0)
                    {
                        invoice.HasPayments = true;
                    }

                    // The owner type is found by comparing the stored system class ID with a fresh
                    // Person's, then a Company's; any other owner type leaves all four owner
                    // fields untouched.
                    if (invoice.OwnerSystemClassID == new Person().GetSystemClassId())
                    {
                        invoice.PersonID = (Guid?)invoice.OwnerID;
                        var person = Person.App.Get(invoice.OwnerID);
                        // The person title is shown as last name, comma, first name.
                        invoice.PersonTitle = person.Lastname + ", " + person.Firstname;
                    }
                    else if (invoice.OwnerSystemClassID == new Company().GetSystemClassId())
                    {
                        invoice.CompanyID = (Guid?)invoice.OwnerID;
                        var company = Company.App.Get(invoice.OwnerID);
                        invoice.CompanyTitle = company.Title;
                    }
                    return invoice;
                });
                return xResult;
            }
        }
        /// <summary>
        /// Splits one transaction detail's settled amount evenly across the selected invoices and
        /// looks up a stored payment profile for the first person owner.
        /// </summary>
        public StateConfiguration AttachTransactionDetail
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "AttachTransactionDetail";
                xResult.LayoutCommand = "AttachTransactionDetailForm";
                xResult.Label = LabelConfiguration.TextAndIcon("Attach", "tw-icon-attach");
                xResult.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Get Transaction Detail
                    var transactionDetailID = p.GetValueOr<Guid?>("TransactionDetailID", null);
                    if (!transactionDetailID.HasValue)
                        throw new Exception("Could not find TransactionDetail Record");
                    // The settled amount is read once here and used for both the split and the
                    // total passed to the form.
                    var transactionDetail = TransactionDetail.App.GetFull(transactionDetailID.Value);

                    // Add to payment details
                    p["SettledAmount"] = transactionDetail.SettledAmount;

                    // Get Selected
                    var items = p.GetValueOr<List<Invoice.Full>>("AttachTransactionDetail", new List<Invoice.Full> { });

                    // Apply to Items a split of the transaction detail
                    // where applicable.
                    var amount = (transactionDetail.SettledAmount / items.Count).RoundForMoney();
                    foreach (var item in items)
                    { item.AmountToAttach = amount; }

                    // Check to see if the applications match the settled amount because of rounding
                    if (items.Sum(x => x.AmountToAttach) != transactionDetail.SettledAmount)
                    {
                        items.Last().AmountToAttach += transactionDetail.SettledAmount - items.Sum(x => x.AmountToAttach);
                    }

                    // Pull possible payment profiles for account(s)

                    var person_ids = items.Where(x => x.OwnerSystemClassID == new Person().GetSystemClassId())
                        .Select(x => x.OwnerID).ToList();
                    if (person_ids != null && person_ids.Count > 0)
                    {
                        // We only want one person to pull profiles from
                        var personID = person_ids.First();
                        // Only the first profile returned for the first person is used; with none,
                        // no profile keys are written.
                        var profile = ExternalPaymentProfile.App.GetByPersonID(personID, true, true).FirstOrDefault();
                        if (profile != null)
                        {
                            p["ExternalCustomerProfileID"] = profile.ExternalCustomerProfileID;
                            p["ExternalPaymentProfileID"] = profile.ExternalPaymentProfileID;
                        }
                    }

                    // PersonIDs is written even when empty, so the form can always read it.
                    p["PersonIDs"] = person_ids;
                    p["SelectedInvoices"] = items;

                    return p;
                });
                return xResult;
            }
        }
        /// <summary>
        /// Starts from the Grid configuration passed through RunAdjustment and lists invoices
        /// already tied to a transaction detail.
        /// </summary>
        public StateConfiguration ForTransactionDetailWith
        {
            get
            {
                var xResult = RunAdjustment(Grid);
                xResult.Command = "ForTransactionDetailWith";
                xResult.LayoutCommand = "ForTransactionDetailWithForm";
                xResult.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetByTransactionDetailID");
                // Names the property on the operated record that supplies the transaction detail
                // ID for the lookup.
                xResult.OperatingOnTypeMatchPropertyName = "TransactionDetailID";
                return xResult;
            }
        } // END :: ForTransactionDetailWith        
        /// <summary>
        /// Lists invoices that can still be attached to a transaction detail; a missing
        /// TransactionDetailID is passed on as null.
        /// </summary>
        public StateConfiguration ForTransactionDetailWithout
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "ForTransactionDetailWithout";
                xResult.LayoutCommand = "ForTransactionDetailWithoutForm";
                xResult.Label = LabelConfiguration.TextAndIcon("Attach to Invoice(s)", "tw-icon-attach");
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var result = Invoice.App.SearchForTransactionDetailWithout(p.GetValueOr<Guid?>("TransactionDetailID", null), null, p.GetQueryModifiers());
                    return result;
                });
                return xResult;
            }
        } // END :: ForTransactionDetailWithout
        /// <summary>
        /// Finds invoices for an unresolved transaction, trying the external reference first and
        /// the transaction detail ID next, and returns the parameters if neither matches.
        /// </summary>
        public StateConfiguration ForUnresolved
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "ForUnresolved";
                xResult.LayoutCommand = "GRIDFORM";
                xResult.Label = LabelConfiguration.TextAndIcon("For Unresolved Transactions", "tw-icon-grid");
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Check Transaction ID First
                    var externalReferenceTransactionID = p.GetValueOr<string>("ExternalReferenceTransactionID", null);

                    // If Nothing found by External Reference Transaction ID, then we need to search deeper
                    // using the Transaction Detail ID.
                    if (string.IsNullOrEmpty(externalReferenceTransactionID))
                    {
                        // The detail ID is used only when no external reference was given; with a
                        // reference present it is ignored.
                        var transactionDetailID = p.GetValueOr<Guid?>("TransactionDetailID", null);
                        if (transactionDetailID.HasValue)
                            return Invoice.App.GetByTransactionDetailID(transactionDetailID.Value);
                    }

                    // Look up the external reference.  With that record we look for
                    // the ideal result.
                    var transactionDetail = TransactionDetail.App.GetByExternalTransactionID(externalReferenceTransactionID).PagedData.FirstOrDefault();
                    // Only the first transaction detail carrying that external reference is used.
                    if (transactionDetail != null)
                        return Invoice.App.GetByTransactionDetailID(transactionDetail.TransactionDetailID);

                    // If none found return the parameter dictionary (passed by Execute)
                    // to finish the rest of the process.  This code is the fallback
                    return p;
                });
                return xResult;
            }
        }
        /// <summary>
        /// Same lookup as the portal state, but with an upper-case command and its own layout,
        /// label and operating type.
        /// </summary>
        public StateConfiguration ForPaymentPlan
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "FORPAYMENTPLAN";
                xResult.LayoutCommand = "FORPAYMENTPLANFORM";
                xResult.OperatingOnTypes = new List<Type> { typeof(Invoice) };
                xResult.Label = LabelConfiguration.TextAndIcon("For Payment Plan", "tw-icon-grid");
                xResult.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetByPaymentPlanID");
                return xResult;
            }
        }
        /// <summary>
        /// Pure pass-through: the payment form works only from the parameters it was given.
        /// </summary>
        public StateConfiguration MakePayment
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "MakePayment";
                xResult.LayoutCommand = "MakePaymentForm";
                xResult.Label = LabelConfiguration.TextAndIcon("Make a Payment", "tw-icon-money");
                xResult.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Pass Through for Invoice Form
                    return p;
                });
                return xResult;
            }
        } // EDN :: MakePayment
        /// <summary>
        /// Loads the invoice through Invoice.App.Get for the display note form.
        /// </summary>
        public StateConfiguration EditDisplayNote
        {
            get
            {
                var xResult = new StateConfiguration();
                xResult.Command = "EditDisplayNote";
                xResult.LayoutCommand = "EditDisplayNoteForm";
                xResult.Label = LabelConfiguration.TextAndIcon("Edit Display Note", "tw-icon-edit");
                xResult.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "Get");
                return xResult;
            }
        } // EDN :: EditDisplayNote
    }
}
