/*
 * Turns gateway transactions that have no payment and are not marked Debris into invoice or credit
 * memo rows for the accounting sync. SearchInvoiceMiscApi narrows the search query by transaction
 * type and builds ApiResult rows inside one data context. It then loads the referenced payment
 * batches in a single query and fills each row's amounts, dates and deposit fields from the row
 * and its batch. After the context is closed, integration mappings are added and the
 * IncludeSynched and ShowOnlyChanged filters run on the list in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class TransactionDetail
    {
        public partial class App
        {
            /// <summary>
            /// The gateway's settled charges and refunds that no family's payment holds (not debris), for
            /// the accounting sync to book as miscellaneous invoices and credit memos of the unknown
            /// customer: charges as invoices, refunds as credit memos (OnlyCreditMemos true: only these,
            /// false: both, null: only invoices), each with one line of its settled amount, dated the day
            /// it was submitted, with its batch as the deposit.
            /// </summary>
            public static List<ApiResult> SearchInvoiceMiscApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged, bool? OnlyCreditMemos)
            {
                // The unknown family is read before the context opens; when it is null, every
                // row's FamilyName stays null.
                var unknown = Family.App.GetUnknownFamily();
                List<ApiResult> results;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier).Where(x => x.PaymentID == null && !x.Debris);
                    // Transaction types other than Refund and Charge are excluded under all three
                    // OnlyCreditMemos settings.
                    if (OnlyCreditMemos == true)
                        query = query.Where(x => x.TransactionType == TransactionDetailTransactionTypePickList.Refund);
                    else if (OnlyCreditMemos == false)
                        query = query.Where(x => x.TransactionType == TransactionDetailTransactionTypePickList.Refund || x.TransactionType == TransactionDetailTransactionTypePickList.Charge);
                    else
                        query = query.Where(x => x.TransactionType == TransactionDetailTransactionTypePickList.Charge);
                    // ToList runs the query first, so the ApiResult constructor runs in memory
                    // rather than being translated to SQL.
                    results = query.ToList().Select(x => new ApiResult(x) { IntegrationCode = IntegrationCode }).ToList();

                    // Batch IDs are deduplicated so all batches load in one query instead of one
                    // per row; rows without a batch ID are skipped.
                    var batchIDs = results.Where(x => x.ExternalPaymentBatchID != null).Select(x => x.ExternalPaymentBatchID.Value).Distinct().ToList();
                    var batches = ctx.tw_ExternalPaymentBatches.Where(b => batchIDs.Contains(b.ExternalPaymentBatchID)).ToList();
                    foreach (var r in results)
                    {
                        var batch = batches.FirstOrDefault(b => b.ExternalPaymentBatchID == r.ExternalPaymentBatchID);
                        r.FamilyName = unknown != null ? unknown.FamilyName : null;
                        r.PaymentReference = r.ExternalTransactionID;
                        r.PaymentAmount = r.SettledAmount;
                        r.PaymentMethod = r.ExternalAccountName;
                        // Only the calendar day of SubmitDateTime is kept, and DueDate reuses it,
                        // so each invoice is due on the day it is dated.
                        r.InvoiceDate = r.SubmitDateTime.ToString("yyyy-MM-dd");
                        r.DueDate = r.InvoiceDate;
                        // One line per row, with quantity 1 and rate equal to the settled amount,
                        // so rate times quantity equals the line amount.
                        r.InvoiceLineQuantity = 1;
                        r.InvoiceLineRate = r.SettledAmount;
                        r.InvoiceLineAmount = r.SettledAmount;
                        // For example, a charge with ID T1 and invoice 42 gives "Charge T1
                        // (invoice 42)"; without an invoice number the part in parentheses is left
                        // off.
                        r.InvoiceLineDescription = r.TransactionType + " " + r.ExternalTransactionID + (string.IsNullOrEmpty(r.InvoiceNumber) ? "" : " (invoice " + r.InvoiceNumber + ")");
                        r.InvoiceLineOrder = 0;
                        r.Memo = r.InvoiceLineDescription;
                        // Rows whose batch is not found keep their deposit fields unset.
                        if (batch != null)
                        {
                            r.DepositReference = batch.BatchIdentification;
                            r.DepositDate = batch.SettlementDateTime;
                            r.DepositTotal = batch.Amount;
                            r.BatchPaymentMethod = batch.PaymentMethod;
                        }
                    }
                }
                // Mappings and the final filters run after the data context is disposed and work
                // only on the list already built.
                IntegrationMapping.App.FillApiMappings(results, new TransactionDetail().GetSystemClassId(), IntegrationCode);
                return results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
            }
        }
    }
}
