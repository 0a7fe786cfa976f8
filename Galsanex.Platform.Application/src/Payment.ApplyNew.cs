/*
 * Builds the HTML confirmation text shown after a payment, loads payments with method-specific
 * details, and records new payments. GetFull first loads a payment through the shared CRUD base.
 * It then copies display fields from the one check, card, eCheck, other, cash or adjustment record
 * that matches the payment's PaymentType string. ApplyNewPaymentToFamilyAsCredit saves a payment
 * owned by a family, together with its method-specific row. For card, eCheck and saved-profile
 * payments it also hands back an authorization payload to be finalized later.
 * ApplyNewPaymentToInvoiceAndClose runs the invoice path inside a read-committed transaction,
 * finalizes or voids any payload depending on the outcome, and commits only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Payment : Galsanex.Platform.Application.GalsanexPlatformObject<Payment, Data.tw_Payment>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Payment, Data.tw_Payment, Payment.Full, System.Guid, Payment.App>
        {
            /// <summary>
            /// Returns an HTML fragment built in a fixed order: heading, processing fee, payment
            /// label, public fee note, totals, remaining schedule, then authorization code. When
            /// ForEmail is true the heading and the public fee note are left out, and everything
            /// else is the same.
            /// </summary>
            public static string CreateContractConfirmationText(decimal ProcessingFeeAmount, MultiPartFormFeeStructure FeeStructure, List<PaymentSchedule.Full> PaymentSchedules, string FeeNotePublic, decimal? JalmeVoAmountOverride, bool ForEmail, string AuthCodes, bool IsOffline, decimal CreditUsedAmount)
            {
                StringBuilder SBuilder = new StringBuilder();
                // Keeps only schedule rows whose due-date string sorts after the current time's
                // string. This is a text comparison, so it orders dates correctly only while
                // PaymentDueDate uses the same sortable format that ToProperString produces.
                // ToList builds a new list, so the caller's list is not changed.
                if (PaymentSchedules != null && PaymentSchedules.Count > 0)
                    PaymentSchedules = PaymentSchedules.Where(x => string.Compare(DateTime.Now.ToProperString(), x.PaymentDueDate) < 0).ToList();

                if (!ForEmail)
                    SBuilder.Append("<h4>Payment Confirmation</h4>");

                // The fee uses the decimal's default ToString, not currency format: 2.50m prints
                // as "2.50" with no currency sign. A zero or negative fee prints nothing.
                if (ProcessingFeeAmount > 0)
                    SBuilder.Append("Processing Fee: " + ProcessingFeeAmount.ToString());

                // Offline payments are labeled as due rather than as paid today, because nothing
                // is captured online for them.
                if (IsOffline)
                    SBuilder.Append("<div><strong>Payment Due:</strong></div>");
                else
                    SBuilder.Append("<div><strong>Today's Payment:</strong></div>");

                if (!string.IsNullOrEmpty(FeeNotePublic) && !ForEmail)
                    SBuilder.Append(string.Format("<p>{0}</p>", FeeNotePublic));

                if (FeeStructure != null)
                {
                    // The offline case prints only the grand total, with no credit line and no
                    // per-merchant breakdown.
                    if (IsOffline)
                        SBuilder.Append(string.Format("<div>Total: {0:C2}<br></div>", FeeStructure.GrandTotalAmount));
                    else
                    {
                        // GrandTotalAmount is the headline total. TotalAmount is listed under the
                        // client's company name, and JalmeVo's share is listed on its own line.
                        var clientAmt = FeeStructure.GrandTotalAmount;
                        // These two values feed the lines below: clientAmt drives the "Total Paid
                        // Today" heading and jalmevoAmt drives the line under the company name.
                        var jalmevoAmt = FeeStructure.TotalAmount;

                        // The credit line comes before the total and appears only when some credit
                        // was actually used, e.g. 15 prints "Credit Used Today: $15.00".
                        if (CreditUsedAmount > 0)
                        {
                            SBuilder.Append(string.Format("<div>Credit Used Today: {0:C2}</div>", CreditUsedAmount));
                        }

                        if (clientAmt > 0)
                        {
                            // The unordered list of statement charges is opened here, together
                            // with its intro text, only when the grand total is positive.
                            SBuilder.Append(string.Format("<div>Total Paid Today: {0:C2}<br><em>You will see the following charges on your statement</em></div><ul>", clientAmt));
                        }
                        if (jalmevoAmt > 0)
                        {
                            // The company name is read from the client setting each time the line
                            // is built.
                            SBuilder.Append(string.Format("<li>{0:C2} charged under {1}</li>", jalmevoAmt, ClientSettingBase<string, ClientSettings.CompanyName>.GetValue()));
                        }
                        // When an override is given it is shown even if zero, and
                        // JalmeVoTotalAmount is ignored.
                        if (JalmeVoAmountOverride.HasValue)
                        {
                            // An override of 0 still prints a "$0.00 charged under JalmeVo, Inc."
                            // line.
                            SBuilder.Append(string.Format("<li>{0:C2} charged under JalmeVo, Inc.</li>", JalmeVoAmountOverride.Value, ClientSettingBase<string, ClientSettings.CompanyName>.GetValue()));
                        }
                        else
                        {
                            // Without an override, the JalmeVo line appears only for a positive
                            // amount: JalmeVoTotalAmount 0 prints nothing, while 40 prints "$40.00
                            // charged under JalmeVo, Inc.".
                            if (FeeStructure.JalmeVoTotalAmount > 0)
                                SBuilder.Append(string.Format("<li>{0:C2} charged under JalmeVo, Inc.</li>", FeeStructure.JalmeVoTotalAmount, ClientSettingBase<string, ClientSettings.CompanyName>.GetValue()));
                        }
                        SBuilder.Append("</ul>");
                    }
                }

                if (PaymentSchedules != null && PaymentSchedules.Count > 0)
                {
                    // This block runs only if at least one future-dated row survived the filter
                    // above. An empty or null schedule prints no schedule section.
                    SBuilder.Append("<div><strong>Payment Schedule:</strong></div>");
                    // The remaining balance is the sum of AmountDue over the filtered future rows
                    // only. For example, rows of 50 and 75 give "Remaining Balance: $125.00".
                    SBuilder.Append(string.Format("<div>Remaining Balance: {0:C2}</div><ol>", PaymentSchedules.Sum(x => x.AmountDue)));

                    foreach (var payment in PaymentSchedules)
                        SBuilder.Append(string.Format("<li>{0:C2} due on {1}</li>", payment.AmountDue, Convert.ToDateTime(payment.PaymentDueDate).ToString("MM/dd/yyyy")));
                    SBuilder.Append("</ol>");
                }

                // The authorization code is printed on both the screen and email variants, and
                // only when non-empty.
                if (!string.IsNullOrEmpty(AuthCodes))
                    SBuilder.Append(string.Format("<div>Authorization Code: {0}</div>", AuthCodes));

                string salesConfirmation = SBuilder.ToString();

                return salesConfirmation;
            }
            public static Payment ApplyAdditionalNewValues(Payment payment)
            {
                // Stamps the payment date with the current UTC time in ToProperString text form,
                // overwriting any date already set. The same instance is returned so the call can
                // be chained. The family-credit path below uses the client's local now instead.
                payment.PaymentDate = DateTime.UtcNow.ToProperString();
                return payment;
            }
            public static Payment GetByTransactionId(string TransactionId)
            {
                // The query is executed by FirstOrDefault inside the using block, so it runs
                // before the data context is disposed. The result is null when no payment has this
                // TransactionId. If several match, the first in search_query's order is returned.
                using (var dataContext = Payment.NewDataContext)
                {
                    var qry = search_query(dataContext).Where(x => x.TransactionId == TransactionId);
                    return qry.FirstOrDefault();
                }
            }
            public new static Payment.Full GetFull(Guid PaymentID)
            {
                // The base CRUD GetFull is named explicitly because this method hides it with new.
                // An unqualified call would call this method again.
                Payment.Full Payment = GalsanexCrudApplicationLogic<Payment, Data.tw_Payment, Payment.Full, Guid, Payment.App>.GetFull(PaymentID);
                // PaymentType is matched by exact, case-sensitive string equality. Any other
                // value, such as "Saved Payment Method", returns the base record without method
                // details.
                if (Payment.PaymentType == "Check")
                {
                    var ck = PaymentTypeCheck.App.GetByPaymentID(PaymentID);
                    // Only the first record of each paged result is used. Check, card and eCheck
                    // lookups test TotalRecords, while the other, cash and adjustment lookups test
                    // Count.
                    if (ck != null && ck.TotalRecords > 0)
                    {
                        var check = ck.PagedData[0];
                        Payment.CheckNumber = check.CheckNumber;
                        Payment.NameOnCheck = check.NameOnCheck;
                    }
                }
                else if (Payment.PaymentType == "Credit Card")
                {
                    var card = PaymentTypeCreditCard.App.GetByPaymentID(PaymentID);
                    if (card != null && card.TotalRecords > 0)
                    {
                        var credCard = card.PagedData[0];
                        Payment.LastFourOnCreditCard = credCard.LastFour;
                        Payment.NameOnCard = credCard.NameOnCard;
                    }
                }
                else if (Payment.PaymentType == "eCheck")
                {
                    var ach = PaymentTypeAch.App.GetByPaymentID(PaymentID);
                    if (ach != null && ach.TotalRecords > 0)
                    {
                        var Echeck = ach.PagedData[0];
                        // For eCheck payments only the bank name and account type are copied onto
                        // the result.
                        Payment.Bank = Echeck.BankName;
                        Payment.AccountType = Echeck.AccountType;
                    }
                }
                else if (Payment.PaymentType == "Other")
                {
                    var other = PaymentTypeOther.App.GetByPaymentID(PaymentID);
                    if (other != null && other.Count > 0)
                    {
                        var methodOther = other.PagedData[0];
                        // The other-method record supplies four display fields: type, name,
                        // account number and note.
                        Payment.OtherType = methodOther.OtherPaymentType;
                        Payment.OtherName = methodOther.Name;
                        Payment.AccountNumber = methodOther.AccountNumber;
                        Payment.OtherNote = methodOther.Note;
                    }
                }
                else if (Payment.PaymentType == "Cash")
                {
                    var cash = PaymentTypeCash.App.GetByPaymentID(PaymentID);
                    if (cash != null && cash.Count > 0)
                    {
                        var methodCash = cash.PagedData[0];
                        Payment.GivenByName = methodCash.GivenByName;
                        Payment.TakenByName = methodCash.TakenByName;
                    }
                }
                else if (Payment.PaymentType == "Adjustment")
                {
                    var adj = PaymentTypeAdjustment.App.GetByPaymentID(PaymentID);
                    if (adj != null && adj.Count > 0)
                    {
                        var methodAdj = adj.PagedData[0];
                        // For adjustments only the amount is surfaced; reason, comments and
                        // approver stay on the adjustment record.
                        Payment.AdjustmentAmount = methodAdj.AdjustmentAmount;
                    }
                }

                return Payment;
            }
            public static ValidationResultCollection ApplyNewPaymentToInvoiceAndClose(decimal Amount, Guid InvoiceID, Guid? ParentID, int? ParentSystemClassID, string PaymentType, PaymentTypeCheck ByCheck, PaymentTypeCreditCard.Full ByCard, PaymentTypeCash ByCash, PaymentTypeOther ByOther, PaymentTypeAdjustment Adjustment, PaymentTypeAch.Full ByAch, DateTime? PaymentDate, string TransactionId, string Description, PaymentTypeExternal.Full ByExternal)
            {
                // Receives the authorization payload from the inner call. It stays null when the
                // inner call produced nothing that needs finalizing.
                FinalizeAuthNetTransactionPayload fnp = null;

                using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    Guid? pid;
                    // The inner call saves the payment and may authorize it; the created payment's
                    // ID comes back in pid and is not used further here.
                    var results = ApplyNewPaymentToInvoice(out fnp, Amount, InvoiceID, null, null, PaymentType, ByCheck, ByCard, ByCash, ByOther, Adjustment, ByAch, PaymentDate, TransactionId, out pid, null, Description, ByExternal, null, null);

                    // A non-null payload means an authorization is pending. On success it is
                    // finalized, and the finalize result is merged into results, so a failed
                    // finalize also stops the commit below. On failure the authorization is voided
                    // so it is not left pending.
                    if (fnp != null)
                    {
                        if (results.WasSuccessful)
                        {
                            results += FinalizeAuthnetTransaction(fnp);
                        }
                        else
                            VoidAuthnetTransaction(fnp);
                    }

                    // Complete is skipped on any failure, so disposing the scope rolls back every
                    // database write made inside it.
                    if (results.WasSuccessful)
                        ts.Complete();

                    return results;
                }
            }
         
            /// <summary>
            /// Records an amount as credit on a family rather than against an invoice. The
            /// payment's parent is the family and its system class. The out payload is non-null
            /// only when a card, eCheck or saved-profile authorization produced one, and the caller
            /// is then responsible for finalizing or voiding it.
            /// </summary>
            public static ValidationResultCollection ApplyNewPaymentToFamilyAsCredit(out FinalizeAuthNetTransactionPayload AuthNetFinalizePayload, Guid FamilyID, string PaymentType, bool IsOffline, DateTime? PaymentDate, decimal Amount, PaymentTypeCheck ByCheck, PaymentTypeCreditCard.Full ByCard, PaymentTypeAch.Full ByAch, PaymentTypeCash ByCash, PaymentTypeOther ByOther, PaymentTypeAdjustment ByAdjustment, PaymentTypeExternal.Full ByExternal)
            {
                using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    // The out parameter must be assigned on every path. Null tells the caller that
                    // there is no pending authorization.
                    AuthNetFinalizePayload = null;
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    #region Payment Validations
                    // Only the amount is validated up front. Zero or a negative value fails here,
                    // and no record is built or saved.
                    if (Amount <= 0)
                    {
                        results.AddResult("", "Amount must be a positive number");
                    }
                    #endregion

                    if (results.WasSuccessful)
                    {
                        //IsOffline is meaningless if the payment type is not actually eCheck or Credit Card
                        bool captureOnlineAutomatically = (PaymentType == "eCheck" || PaymentType == "Credit Card") && !IsOffline;

                        // For an online card or eCheck payment the date is always the client's
                        // current time, even if PaymentDate was supplied. For example, a Cash
                        // payment with PaymentDate set keeps that date, and without one it falls
                        // back to ClientNow.
                        DateTime pmtDate = ((!captureOnlineAutomatically) && PaymentDate.HasValue) ? PaymentDate.Value : ClientSettings.ClientSettingsHelper.ClientNow();
                        // The family is loaded only to put its AccountTitle into the authorization
                        // descriptions below.
                        Family Fam = Family.App.Get(FamilyID); //for the description

                        #region Save Payment

                        // App.New() serves only as a template for audit fields and a fresh
                        // PaymentID, and the new object copies just those values from it.
                        // ParentSystemClassID comes from a throwaway Family instance.
                        // TransactionId starts null and is filled in after authorization.
                        Payment outPayment = App.New();
                        Payment NewPayment = new Payment
                        {
                            Amount = Amount,
                            Created = outPayment.Created,
                            CreatedBy = outPayment.CreatedBy,
                            Modified = outPayment.Modified,
                            ModifiedBy = outPayment.ModifiedBy,
                            ParentID = FamilyID,
                            ParentSystemClassID = new Family().GetSystemClassId(),
                            PaymentDate = pmtDate.ToProperString(),
                            PaymentID = outPayment.PaymentID,
                            PaymentType = PaymentType,
                            TransactionId = null
                        };

                        
                        if (PaymentType == "Check")
                        {
                            #region Payment Type Validations
                            // This error is keyed by PaymentType, while the other branches use an
                            // empty key.
                            if (ByCheck == null)
                                results.AddResult(PaymentType, "A null ByCheck was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");
                            #endregion

                            if (results.WasSuccessful)
                            {
                                PaymentTypeCheck outPaymentTypeCheck = PaymentTypeCheck.App.New();
                                // A null check number is stored as an empty string. Every
                                // method-specific row takes NewPayment.PaymentID, which is what
                                // links it back to the payment.
                                PaymentTypeCheck paymentTypeCheck = new PaymentTypeCheck
                                {
                                    CheckNumber = ByCheck.CheckNumber ?? "",
                                    Created = outPaymentTypeCheck.Created,
                                    CreatedBy = outPaymentTypeCheck.CreatedBy,
                                    Modified = outPaymentTypeCheck.Modified,
                                    ModifiedBy = outPaymentTypeCheck.ModifiedBy,
                                    NameOnCheck = ByCheck.NameOnCheck,
                                    PaymentID = NewPayment.PaymentID,
                                    PaymentTypeCheckID = outPaymentTypeCheck.PaymentTypeCheckID
                                };
                                // Save results are merged into the running collection, so a failed
                                // save leaves WasSuccessful false and the transaction is not
                                // committed.
                                results += SaveWithCheck(NewPayment, paymentTypeCheck);
                            }
                        }
                        else if (PaymentType == "Credit Card")
                        {
                            #region Payment Type Validations
                            if (ByCard == null)
                                results.AddResult("", "A null ByCard was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");
                            #endregion
                            if (results.WasSuccessful)
                            {
                                PaymentTypeCreditCard outCreditCard = PaymentTypeCreditCard.App.New();
                                // CardType is derived from the full card number, but this base row
                                // keeps only LastFour. The Full wrapper built next carries the
                                // number, CVV2, expiry and billing address needed for the
                                // authorization.
                                PaymentTypeCreditCard NewCreditCard = new PaymentTypeCreditCard
                                {
                                    CardType = TextHelper.GetCreditCardSystemName(ByCard.CardNumber),
                                    Created = outCreditCard.Created,
                                    CreatedBy = outCreditCard.CreatedBy,
                                    LastFour = ByCard.LastFour,
                                    Modified = outCreditCard.Modified,
                                    ModifiedBy = outCreditCard.ModifiedBy,
                                    NameOnCard = ByCard.NameOnCard,
                                    PaymentID = NewPayment.PaymentID,
                                    PaymentTypeCreditCardID = outCreditCard.PaymentTypeCreditCardID,
                                    RecurCode = outCreditCard.RecurCode,
                                };
                                var x = new PaymentTypeCreditCard.Full(NewCreditCard)
                                {
                                    CardNumber = ByCard.CardNumber,
                                    CVV2 = ByCard.CVV2,
                                    ExpiryMonth = ByCard.ExpiryMonth,
                                    ExpiryYear = ByCard.ExpiryYear,
                                    BillingAddress1 = ByCard.BillingAddress1,
                                    BillingCity = ByCard.BillingCity,
                                    BillingRegion = ByCard.BillingRegion,
                                    BillingPostalCode = ByCard.BillingPostalCode,
                                    BillingCountryCode = ByCard.BillingCountryCode
                                };
                                // Authorize-only: the card is authorized now and the out payload
                                // is set for later finalization. Email and phone are passed as the
                                // fixed strings "email" and "phone". The description reads like
                                // "$25.00 Credit applied to" followed by the family's
                                // AccountTitle, in current-culture currency.
                                results += SaveWithCardAuthorizeOnly(NewPayment, x, "email", "phone", "", out AuthNetFinalizePayload,
                                 String.Format("{0:C2} Credit applied to {1}", Amount, Fam.AccountTitle));
                            }
                        }
                        else if (PaymentType == "eCheck")
                        {
                            // Builds the base ACH row to obtain fresh audit values and an ID.
                            PaymentTypeAch outAch = PaymentTypeAch.App.New();
                            PaymentTypeAch pmtAch = new PaymentTypeAch
                            {
                                AccountType = ByAch.AccountType,
                                BankName = ByAch.BankName,
                                Created = outAch.Created,
                                CreatedBy = outAch.CreatedBy,
                                Modified = outAch.Modified,
                                ModifiedBy = outAch.ModifiedBy,
                                NameOnAccount = ByAch.NameOnAccount,
                                PaymentID = NewPayment.PaymentID,
                                PaymentTypeAchID = outAch.PaymentTypeAchID,
                            };
                            // Copies the new audit fields and IDs back onto the caller's ByAch, so
                            // the caller's object is changed and this Full object is what gets
                            // saved. pmtAch itself is not passed on.
                            ByAch.Created = pmtAch.Created;
                            ByAch.CreatedBy = pmtAch.CreatedBy;
                            ByAch.Modified = pmtAch.Modified;
                            ByAch.ModifiedBy = pmtAch.ModifiedBy;
                            ByAch.PaymentID = pmtAch.PaymentID;
                            ByAch.PaymentTypeAchID = pmtAch.PaymentTypeAchID;
                            // Authorize-only, like the card branch. It passes an empty Guid and an
                            // empty string, and sets the same out payload.
                            results += SaveWithAchAuthorizeOnly(NewPayment, ByAch, System.Guid.Empty, "", out AuthNetFinalizePayload,
                                String.Format("{0:C2} Credit applied to {1}", Amount, Fam.AccountTitle));
                        }
                        else if (PaymentType == "Cash")
                        {
                            #region Payment Type Validations
                            if (ByCash == null)
                                results.AddResult("", "A null ByCash was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");
                            #endregion
                            if (results.WasSuccessful)
                            {
                                PaymentTypeCash outputCash = PaymentTypeCash.App.New();
                                PaymentTypeCash Cash = new PaymentTypeCash
                                {
                                    Created = outputCash.Created,
                                    CreatedBy = outputCash.CreatedBy,
                                    GivenByName = ByCash.GivenByName,
                                    Modified = outputCash.Modified,
                                    ModifiedBy = outputCash.ModifiedBy,
                                    PaymentID = NewPayment.PaymentID,
                                    PaymentTypeCashID = outputCash.PaymentTypeCashID,
                                    TakenByName = ByCash.TakenByName
                                };
                                // Cash has no gateway step, so the out payload stays null for this
                                // branch.
                                results += SaveWithCash(NewPayment, Cash);
                            }
                        }
                        else if (PaymentType == "Other")
                        {
                            #region Payment Type Validations
                            if (ByOther == null)
                                results.AddResult("", "A null ByOther was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");
                            #endregion

                            if (results.WasSuccessful)
                            {
                                PaymentTypeOther outputOther = PaymentTypeOther.App.New();
                                PaymentTypeOther Other = new PaymentTypeOther
                                {
                                    AccountNumber = ByOther.AccountNumber,
                                    Created = outputOther.Created,
                                    CreatedBy = outputOther.CreatedBy,
                                    Modified = outputOther.Modified,
                                    ModifiedBy = outputOther.ModifiedBy,
                                    Name = ByOther.Name,
                                    Note = ByOther.Note,
                                    OtherPaymentType = ByOther.OtherPaymentType,
                                    PaymentID = NewPayment.PaymentID,
                                    PaymentTypeOtherID = outputOther.PaymentTypeOtherID
                                };
                                // Other-method payments are saved directly with no authorization.
                                results += SaveWithOther(NewPayment, Other);
                            }
                        }
                        else if (PaymentType == "Adjustment")
                        {
                            #region Payment Type Validations
                            if (ByAdjustment == null)
                                results.AddResult("", "A null Adjustment was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");
                            #endregion

                            if (results.WasSuccessful)
                            {
                                PaymentTypeAdjustment outputAdj = PaymentTypeAdjustment.App.New();
                                PaymentTypeAdjustment Adj = new PaymentTypeAdjustment
                                {
                                    AdjustmentAmount = ByAdjustment.AdjustmentAmount,
                                    ApprovedByOther = ByAdjustment.ApprovedByOther,
                                    ApprovedByPersonID = ByAdjustment.ApprovedByPersonID,
                                    Comments = ByAdjustment.Comments,
                                    Created = outputAdj.Created,
                                    CreatedBy = outputAdj.CreatedBy,
                                    Modified = outputAdj.Modified,
                                    ModifiedBy = outputAdj.ModifiedBy,
                                    PaymentID = NewPayment.PaymentID,
                                    PaymentTypeAdjustmentID = outputAdj.PaymentTypeAdjustmentID,
                                    Reason = ByAdjustment.Reason
                                };
                                // Adjustments store both their own amount and the payment Amount,
                                // each taken from its own input.
                                results += SaveWithAdjustment(NewPayment, Adj);
                            }
                        }
                        else if (PaymentType == "Saved Payment Method")
                        {
                            #region Payment Type Validations
                            if (ByExternal == null)
                                results.AddResult("", "A null External Payment Type was provided to ApplyNewPaymentToInvoice!  Please contact tech support.");
                            #endregion

                            if (results.WasSuccessful)
                            {
                                PaymentTypeExternal outputExternal = PaymentTypeExternal.App.New();

                                PaymentTypeExternal NewExternal = new PaymentTypeExternal
                                {
                                    Created = outputExternal.Created,
                                    CreatedBy = outputExternal.CreatedBy,
                                    ExternalPaymentProfileID = ByExternal.ExternalPaymentProfileID,
                                    Modified = outputExternal.Modified,
                                    ModifiedBy = outputExternal.ModifiedBy,
                                    PaymentID = NewPayment.PaymentID,
                                    PaymentTypeExternalID = outputExternal.PaymentTypeExternalID
                                };


                                // The wrapper carries both the client and the JalmeVo profile
                                // IDs, plus UseJalmeVoAuthnet to pick which of them is used.
                                var x = new PaymentTypeExternal.Full(NewExternal)
                                {
                                    CustomerProfileID = ByExternal.CustomerProfileID,
                                    PaymentProfileID = ByExternal.PaymentProfileID,
                                    JalmeVoCustomerProfileID = ByExternal.JalmeVoCustomerProfileID,
                                    JalmeVoPaymentProfileID = ByExternal.JalmeVoPaymentProfileID,
                                    UseJalmeVoAuthnet = ByExternal.UseJalmeVoAuthnet
                                };
                                // The wrapper carries both pairs of profile IDs, and
                                // UseJalmeVoAuthnet picks which pair is charged. Authorization
                                // works like the card branch and sets the out payload.
                                results += SaveWithExternalAuthorizeOnly(NewPayment, x, out AuthNetFinalizePayload, "",
                             String.Format("{0:C2} Credit applied to {1}", Amount, Fam.AccountTitle));

                            }
                        }
                        else
                        {
                            // Any unrecognized string, including a different casing of a known
                            // type, fails as an exception result and nothing is saved.
                            results.AddResult(ValidationResult.Exception("An unknown PaymentType was provided to ApplyNewPaymentToInvoice! (" + PaymentType + ")"));
                        }
                        #endregion

                        if (results.WasSuccessful)
                        {
                            // The transaction ID is written back only when authorization returned
                            // one. A second Update stores it, because the payment row was already
                            // saved inside the branch above.
                            if (AuthNetFinalizePayload != null && !string.IsNullOrEmpty(AuthNetFinalizePayload.TransactionId))
                            {
                                NewPayment.TransactionId = AuthNetFinalizePayload.TransactionId;
                                results += Update(NewPayment);
                                if (results.WasSuccessful)
                                {
                                    //try to fetch the transaction details in the background
                                    try
                                    {
                                        // The detail fetch runs on a separate thread, and its
                                        // lambda reads NewPayment after this method returns. Any
                                        // exception from creating or starting the thread is
                                        // swallowed, so it cannot fail the payment.
                                        System.Threading.Thread t = new System.Threading.Thread(() => GetAuthnetTransactionDetailsWithDelay(NewPayment.TransactionId, NewPayment.PaymentID));
                                        t.Start();
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                    // Commits only on success. On failure the scope rolls back, but
                    // AuthNetFinalizePayload may still hold an authorization that the caller must
                    // void.
                    if (results.WasSuccessful)
                    {
                        ts.Complete();
                    }

                    return results;
                }
            }
         
            /// <summary>
            /// Applies a payment to a single invoice
            /// </summary>
            /// <param name="Amount"></param>
            /// <param name="InvoiceID"></param>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <param name="PaymentType"></param>
            /// <param name="ByCheck"></param>
            /// <param name="ByCard"></param>
            /// <param name="ByCash"></param>
            /// <param name="ByOther"></param>
            public static ValidationResultCollection ApplyNewPaymentToInvoice(out FinalizeAuthNetTransactionPayload AuthNetFinalizePayload, decimal Amount, Guid InvoiceID, Guid? ParentID, int? ParentSystemClassID, string PaymentType, PaymentTypeCheck ByCheck, PaymentTypeCreditCard.Full ByCard, PaymentTypeCash ByCash, PaymentTypeOther ByOther, PaymentTypeAdjustment Adjustment, PaymentTypeAch.Full ByAch, DateTime? PaymentDate, string TransactionId, string Description, PaymentTypeExternal.Full ByExternal, Dictionary<Guid, decimal> InvoicesAndAmounts, string InvoiceNumber, bool IsOffline = false)
            {
                // Overload that discards the created payment's ID. It forwards every argument
                // unchanged to the overload that takes out pmtId, with null in the slot after it.
                Guid? pmtId;
                pmtId = null;
                return ApplyNewPaymentToInvoice(out AuthNetFinalizePayload, Amount, InvoiceID, ParentID, ParentSystemClassID, PaymentType, ByCheck, ByCard, ByCash, ByOther, Adjustment, ByAch, PaymentDate, TransactionId, out pmtId, null, Description, ByExternal, InvoicesAndAmounts, InvoiceNumber, IsOffline);
            }
        }
    }
}
