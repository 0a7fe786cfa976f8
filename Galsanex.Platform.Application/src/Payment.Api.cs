/*
 * Builds the accounting sync rows for payments. One query, filtered by payment kind and by the
 * unknown family, is read into ApiResult rows. Transaction details, applied invoices with their
 * invoices, families, mappings and accounts are then each loaded in bulk from the same context. A
 * loop copies what each row needs from these collections and builds its invoice children. The
 * debris, re-run and invoice type filters run in memory after the context is disposed, because
 * they read fields set in that loop. Mapping fill and ApplyBasics come last, on the filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Payment
    {
        public partial class App
        {
            /// <summary>
            /// Payments for the accounting sync, or with OnlyJournalEntries the adjustments, which go
            /// over as journal entries: each with its transaction detail (Debris, batch, the
            /// transaction it re-runs), its family's name and mapping, and the invoices it is applied
            /// to as children. ShowMisc true keeps only the unknown family's payments, false leaves
            /// them out; OnlyRerun true keeps the payments that re-run an earlier transaction, false
            /// leaves them out; InvoiceTypeCode takes the InvoiceTypeCodePickList codes; StartDate
            /// and EndDate bound the payment date.
            /// </summary>
            public static List<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged, bool? ShowMisc,
                bool IncludeDebris, bool? OnlyRerun, string InvoiceTypeCode, bool OnlyJournalEntries, string StartDate, string EndDate)
            {
                var unknown = Family.App.GetUnknownFamily();
                // When there is no unknown family, this is null, and the ShowMisc and invoice type
                // filters below compare ParentID against null.
                Guid? unknownFamilyID = unknown != null ? unknown.FamilyID : (Guid?)null;

                List<ApiResult> results;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // A true OnlyJournalEntries keeps only "Adjustment" payments, and a false one
                    // keeps every other type, so one call never mixes the two kinds.
                    var query = search_query(ctx, modifier).PrepareQueryWithSearches(ctx, modifier).Where(x => (x.PaymentType == "Adjustment") == OnlyJournalEntries);
                    // A null ShowMisc adds no family filter.
                    if (ShowMisc == true)
                        query = query.Where(x => x.ParentID == unknownFamilyID);
                    else if (ShowMisc == false)
                        query = query.Where(x => x.ParentID != unknownFamilyID);
                    // The query runs here. Each later step works on this in-memory list, and every
                    // row shares the same IsJournalEntry value.
                    results = query.ToList().Select(x => new ApiResult(x) { IntegrationCode = IntegrationCode, IsJournalEntry = OnlyJournalEntries }).ToList();

                    // Payment dates are stored as text, so the range is applied once they are read.
                    var start = StartDate.ToDateTimeNullable();
                    var end = EndDate.ToDateTimeNullable();
                    // A PaymentDate that does not parse gives null, and a lifted comparison with
                    // null is false, so such rows are dropped whenever either bound is set.
                    if (start.HasValue)
                        results = results.Where(x => x.PaymentDate.ToDateTimeNullable() >= start.Value).ToList();
                    // The end bound goes through MakeEndDate before it is compared.
                    if (end.HasValue)
                        results = results.Where(x => x.PaymentDate.ToDateTimeNullable() <= end.Value.MakeEndDate()).ToList();

                    // Each related set is fetched with one Contains query over these IDs rather
                    // than per payment. The loop below matches the rows in memory.
                    var paymentIDs = results.Select(x => x.PaymentID).ToList();
                    var details = ctx.tw_TransactionDetails.Where(d => d.PaymentID != null && paymentIDs.Contains(d.PaymentID.Value)).ToList();
                    var applied = (from a in ctx.tw_PaymentAppliedToInvoices
                                   where paymentIDs.Contains(a.PaymentID)
                                   join i in ctx.tw_Invoices on a.InvoiceID equals i.InvoiceID
                                   select new { a, i }).ToList();
                    var familyIDs = results.Select(x => x.ParentID).Distinct().ToList();
                    // The IDs were made distinct above, so ToDictionary sees no duplicate keys.
                    var families = ctx.tw_Families.Where(f => familyIDs.Contains(f.FamilyID)).ToList().ToDictionary(f => f.FamilyID);
                    var familyMappings = IntegrationMapping.App.GetMappingsFor(new Family().GetSystemClassId(), IntegrationCode);
                    var invoiceMappings = IntegrationMapping.App.GetMappingsFor(new Invoice().GetSystemClassId(), IntegrationCode);
                    int mappingClassID = new IntegrationMapping().GetSystemClassId();
                    // The sync tool's account mappings are kept under their name in Title (CreateNewItem gives them the class's namespace).
                    var accounts = ctx.tw_IntegrationMappings.Where(m => m.ParentSystemClassID == mappingClassID && m.IntegrationCode == IntegrationCode).ToList();
                    // The first mapping whose Namespace or Title equals the name wins. With no
                    // match, the result is null, and the fields guarded by the null checks below
                    // stay unset.
                    Func<string, tw_IntegrationMapping> account = name => accounts.FirstOrDefault(m => m.Namespace == name || m.Title == name);
                    var arAccount = account(IntegrationMapping.IntegrationMappingPickList.AR_ACCOUNT_ACCOUNTS_RECEIVABLE);
                    var paymentMethod = account(IntegrationMapping.IntegrationMappingPickList.JALMEVO_PAYMENT_METHOD);

                    foreach (var r in results)
                    {
                        // Only the first transaction detail found for a payment is used.
                        var detail = details.FirstOrDefault(d => d.PaymentID == r.PaymentID);
                        if (detail != null)
                        {
                            r.TransactionDetailID = detail.TransactionDetailID;
                            r.Debris = detail.Debris;
                            r.ExternalPaymentBatchID = detail.ExternalPaymentBatchID;
                            r.ExternalReferenceTransactionDetailID = detail.ExternalReferenceTransactionDetailID;
                        }
                        r.PaymentReference = r.TransactionId;
                        r.TransactionDate = r.PaymentDate;
                        r.PaymentAmount = r.Amount;
                        r.PaymentMethod = r.PaymentType;
                        // The tool sends these as the QuickBooks payment's method and deposit account: a payment waits in
                        // the undeposited account of its kind until its batch is deposited from there (as ExternalPaymentBatch's SearchApi has it).
                        if (paymentMethod != null) { r.JalmeVoPaymentMethodKey = paymentMethod.Key; r.JalmeVoPaymentMethodValue = paymentMethod.Value; r.JalmeVoPaymentMethodTitle = paymentMethod.Title; }
                        // "eCheck" and "Credit Card" get their own accounts. Any other type,
                        // adjustments included, uses the other-payments account.
                        var depositTo = account(r.PaymentType == "eCheck" ? IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_ECHECK
                            : r.PaymentType == "Credit Card" ? IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD : IntegrationMapping.IntegrationMappingPickList.OCA_ACCOUNT_PAYMENTS_OTHER);
                        if (depositTo != null) { r.DepositToAccountKey = depositTo.Key; r.DepositToAccountValue = depositTo.Value; r.DepositToAccountTitle = depositTo.Title; }
                        tw_Family family;
                        // A ParentID that is not a loaded family, such as another owner class,
                        // leaves the family name, title and mapping parent unset.
                        if (families.TryGetValue(r.ParentID, out family))
                        {
                            r.FamilyName = new Family(family).FamilyName;
                            // The tool's Family/Customer column and its details show the family's account title.
                            r.FamilyAccountTitle = family.AccountTitle;
                            r.FamilyMappingParentID = family.FamilyID;
                        }
                        IntegrationMapping familyMapping;
                        if (familyMappings.TryGetValue(r.ParentID, out familyMapping))
                            r.FamilyMappingExternalValue = familyMapping.Value;

                        var invoices = applied.Where(x => x.a.PaymentID == r.PaymentID).ToList();
                        // The type comes from the first applied invoice only, while IsCreditMemo
                        // is set if any applied invoice is a credit memo. A payment applied to no
                        // invoice gets a null type and no children.
                        r.InvoiceTypeCode = invoices.Select(x => x.i.TypeCode).FirstOrDefault();
                        r.IsJalmeVo = r.InvoiceTypeCode == InvoiceTypeCodePickList.JALMEVO;
                        r.IsCreditMemo = invoices.Any(x => x.i.IsCreditMemo);
                        r.Children = invoices.SelectMany(x =>
                        {
                            var child = new PaymentAppliedToInvoice.ApiResult(new PaymentAppliedToInvoice(x.a))
                            {
                                IntegrationCode = IntegrationCode,
                                InvoiceNumber = x.i.InvoiceNumber,
                                IsCreditMemo = x.i.IsCreditMemo,
                                IsJalmeVo = x.i.TypeCode == InvoiceTypeCodePickList.JALMEVO,
                                IsJournalEntry = r.IsJournalEntry
                            };
                            IntegrationMapping invoiceMapping;
                            if (invoiceMappings.TryGetValue(x.i.InvoiceID, out invoiceMapping))
                                child.InvoiceMappingExternalValue = invoiceMapping.Value;
                            if (r.IsJournalEntry)
                            {
                                // An adjustment lowers (or, below zero, raises) what the family owes on accounts receivable.
                                child.JournalEntryAccount = arAccount?.Value;
                                // The sign of the applied amount picks the side. Amount 25 gives
                                // Credit 25 and Debit 0 on the AR account. Amount -10 gives Debit
                                // 10 and Credit 0. Amount 0 gives "Credit" with both amounts 0.
                                child.JournalEntryCreditOrDebit = x.a.Amount < 0 ? "Debit" : "Credit";
                                child.JournalEntryCreditAmount = x.a.Amount < 0 ? 0 : x.a.Amount;
                                child.JournalEntryDebitAmount = x.a.Amount < 0 ? -x.a.Amount : 0;
                                // The other side, so that the entry balances: the account this kind of payment goes to.
                                var other = new PaymentAppliedToInvoice.ApiResult(new PaymentAppliedToInvoice(x.a)) { IntegrationCode = IntegrationCode, InvoiceNumber = x.i.InvoiceNumber, IsJournalEntry = true,
                                    JournalEntryAccount = depositTo?.Value, JournalEntryCreditOrDebit = x.a.Amount < 0 ? "Credit" : "Debit",
                                    JournalEntryCreditAmount = child.JournalEntryDebitAmount, JournalEntryDebitAmount = child.JournalEntryCreditAmount };
                                // Journal entry rows therefore hold two children per applied
                                // invoice, while payment rows hold one.
                                return new[] { child, other };
                            }
                            return new[] { child };
                        }).ToList();
                    }
                }

                // Debris is known only after the loop copies it from the transaction detail.
                if (!IncludeDebris)
                    results = results.Where(x => !x.Debris).ToList();
                // With OnlyRerun true, only rows linked to an earlier transaction detail are kept.
                // With false, only unlinked rows are kept. Null keeps both.
                if (OnlyRerun.HasValue)
                    results = results.Where(x => (x.ExternalReferenceTransactionDetailID != null) == OnlyRerun.Value).ToList();
                // CLIENT and CLIENT_UNKNOWN split client payments by whether they belong to the
                // unknown family. CLIENT_ALL keeps both. Any other code, null included, leaves the
                // list unfiltered.
                switch (InvoiceTypeCode)
                {
                    case InvoiceTypeCodePickList.CLIENT:
                        results = results.Where(x => x.InvoiceTypeCode == InvoiceTypeCodePickList.CLIENT && x.ParentID != unknownFamilyID).ToList();
                        break;
                    case InvoiceTypeCodePickList.CLIENT_UNKNOWN:
                        results = results.Where(x => x.InvoiceTypeCode == InvoiceTypeCodePickList.CLIENT && x.ParentID == unknownFamilyID).ToList();
                        break;
                    case InvoiceTypeCodePickList.CLIENT_ALL:
                        results = results.Where(x => x.InvoiceTypeCode == InvoiceTypeCodePickList.CLIENT).ToList();
                        break;
                    case InvoiceTypeCodePickList.JALMEVO:
                        // IsJalmeVo was set from the same type comparison, so this matches the
                        // rows whose first applied invoice is of type JALMEVO.
                        results = results.Where(x => x.IsJalmeVo).ToList();
                        break;
                }

                // Payment-level mappings are filled only for the rows that survived the filters.
                // ApplyBasics then receives IncludeSynched and ShowOnlyChanged as the final step.
                IntegrationMapping.App.FillApiMappings(results, new Payment().GetSystemClassId(), IntegrationCode);
                return results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
            }
        }
    }
}
