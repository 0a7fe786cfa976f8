/*
 * Finds the payments linked to an invoice, works out how much of each family payment is already
 * applied, and spreads a family's unapplied payment amounts over one or more invoices.
 * ApplyUnappliedCreditsAcrossMultiple calls ApplyUnappliedCredits once per invoice.
 * ApplyUnappliedCredits reads balances from GetListForFamilyWithAppliedInfo and then writes or
 * tops up one PaymentAppliedToInvoice row for each payment it draws from. Both apply methods work
 * inside a read-committed scope, complete it only when the combined validation succeeded, and
 * return the applied totals keyed by invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Payment : Galsanex.Platform.Application.GalsanexPlatformObject<Galsanex.Platform.Application.Payment, Galsanex.Platform.Application.Data.tw_Payment>, IFilterable
    {

        public partial class App : GalsanexCrudApplicationLogic<Galsanex.Platform.Application.Payment, Galsanex.Platform.Application.Data.tw_Payment, Galsanex.Platform.Application.Payment.Full, Guid, App>
        {
            /// <summary>
            /// Returns each payment that has at least one application row for the invoice.
            /// </summary>
            public static List<Galsanex.Platform.Application.Payment> GetByInvoiceID(Guid InvoiceID)
            {
                using (PlatformDataContext ctx = Payment.NewDataContext)
                {
                    var payments = ctx.tw_Payments;
                    var applies = ctx.tw_PaymentAppliedToInvoices;
                    // The join runs in the database, and ToList brings the rows into memory before
                    // the Payment wrappers are built. A payment with several application rows for
                    // the same invoice comes back once per row, so the grouping on PaymentID keeps
                    // only its first copy.
                    return
                        (from pay in payments
                         join pati in applies on pay.PaymentID equals pati.PaymentID
                         where pati.InvoiceID == InvoiceID
                         select new { pay, pati }).ToList()
                        .Select(x => new Galsanex.Platform.Application.Payment(x.pay)).ToList()
                        .GroupBy(g => g.PaymentID, (key, group) => group.First())
                        .ToList();
                }
            }

            /// <summary>
            /// Applies a family's unapplied payment credits to an invoice, oldest payments first
            /// </summary>
            /// <param name="FamilyID">The Family that owns the Payments being operated on</param>
            /// <param name="InvoiceID">Invoice to apply the credits to</param>
            /// <param name="Amount">How much to apply</param>
            /// <param name="Applied">How much was applied overall</param>
            public static ValidationResultCollection ApplyUnappliedCredits(Guid FamilyID, Guid InvoiceID, decimal Amount, out Dictionary<Guid, decimal> Applied)
            {
                // Every Update made in the loop below is part of this scope, which is completed
                // only when all the results succeeded.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection validation = ValidationResultCollection.Success;
                    Applied = new Dictionary<Guid, decimal>();

                    // The balances come from every payment for the family, not only those with
                    // credit left; the Where below narrows them.
                    var familyPayments = GetListForFamilyWithAppliedInfo(FamilyID);
                    if (familyPayments == null || familyPayments.Count < 1)
                        validation.Message = "Family has no payments";
                    else
                    {
                        // For example, with Amount 150 and a balance of 100 on the oldest payment
                        // and 80 on the next, the first pass uses 100 and leaves 50. The second
                        // pass uses 50, leaves 0, and the loop stops.
                        decimal sumRemaining = Amount;

                        // Only payments with a positive unapplied balance are used, and the oldest
                        // by PaymentDate are drawn first.
                        foreach (var item in familyPayments.Where(x => x.AmountUnapplied > 0M).OrderBy(x => x.PaymentDate))
                        {
                            // Once any Update has failed, no later payment is touched.
                            if (!validation.WasSuccessful)
                                break;

                            QueryModifier qm = new QueryModifier();
                            qm.AddColumnFilter(
                                    new ColumnFilter("PaymentID", "Guid", item.PaymentID.ToString())
                                );
                            // Looks for an existing application row that already ties this payment
                            // to this invoice.
                            var found = Galsanex.Platform.Application.PaymentAppliedToInvoice.App.GetByInvoiceID(InvoiceID, qm).FirstOrDefault();

                            // Supplies the audit values and a fresh ID, which are used when no row
                            // exists yet.
                            var defaultApplied = Galsanex.Platform.Application.PaymentAppliedToInvoice.App.New();

                            // Draws the smaller of the payment's balance and what is still wanted.
                            decimal sumNeeded = item.AmountUnapplied < sumRemaining ? item.AmountUnapplied : sumRemaining;
                            // When a row exists, its Amount is increased in place, and its ID,
                            // Created and CreatedBy are kept, so no second row is added. The note
                            // gets the amount drawn in this pass, with a timestamp, written as
                            // currency to two places.
                            var toUpdate = new Galsanex.Platform.Application.PaymentAppliedToInvoice()
                            {
                                Amount = found == null ? sumNeeded : sumNeeded + found.Amount,
                                Created = found == null ? defaultApplied.Created : found.Created,
                                CreatedBy = found == null ? defaultApplied.CreatedBy : found.CreatedBy,
                                InvoiceID = InvoiceID,
                                Modified = defaultApplied.Modified,
                                ModifiedBy = defaultApplied.ModifiedBy,
                                Note = found == null ? string.Format("{0} {1} {2:C2}.",
                                                            UNAPPLIED_CREDIT_REAPPLIED,
                                                            DateTime.Now.ToProperString(),
                                                            sumNeeded) :
                                                        string.Format("{0} {1} {2:C2}.",
                                                            found.Note,
                                                            DateTime.Now.ToProperString(),
                                                            sumNeeded),
                                PaymentAppliedToInvoiceID = found == null ? defaultApplied.PaymentAppliedToInvoiceID : found.PaymentAppliedToInvoiceID,
                                PaymentID = item.PaymentID
                            };
                            validation += Galsanex.Platform.Application.PaymentAppliedToInvoice.App.Update(toUpdate);

                            // Adds the row's new total, which includes any Amount the found row
                            // already had, not only sumNeeded.
                            if(Applied.ContainsKey(InvoiceID))
                            {
                                Applied[InvoiceID] = Applied[InvoiceID] + toUpdate.Amount;
                            }
                            else
                                Applied.Add(InvoiceID, toUpdate.Amount);

                            // Stops as soon as the requested amount is covered, even if more
                            // payments have credit left.
                            sumRemaining = sumRemaining - sumNeeded;
                            if (sumRemaining <= 0M)
                                break;
                        }
                    }
                    // An unsuccessful result leaves the scope incomplete, so nothing from this
                    // call is committed.
                    if (validation.WasSuccessful)
                        scope.Complete();
                    return validation;
                }
            }

            /// <summary>
            /// Helper for applying unapplied credits to Multiple Invoices
            /// </summary>
            public static ValidationResultCollection ApplyUnappliedCreditsAcrossMultiple(Guid FamilyID, Dictionary<Guid, decimal> InvoicesAndAmounts, out Dictionary<Guid, decimal> Applied)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection validation = ValidationResultCollection.Success;
                    Applied = new Dictionary<Guid, decimal>();


                    // Invoices are handled in the dictionary's enumeration order, so earlier ones
                    // take the oldest credit first.
                    foreach (var item in InvoicesAndAmounts)
                    {
                        if (!validation.WasSuccessful)
                            break;

                        Dictionary<Guid, decimal> application;
                        // Each call reads the balances again, so it sees what the earlier invoices
                        // in this loop have already used.
                        validation += Galsanex.Platform.Application.Payment.App.ApplyUnappliedCredits(FamilyID, item.Key, item.Value, out application);
                        // Merges this invoice's totals into the result. If a key appears twice,
                        // the value already held wins, because First takes it from the earlier
                        // sequence.
                        Applied = Applied.Concat(application)
                                    .ToLookup(x => x.Key, x => x.Value)
                                    .ToDictionary(x => x.Key, g => g.First());
                    }
                    // The outer scope is completed only when every invoice succeeded.
                    if (validation.WasSuccessful)
                        scope.Complete();
                    return validation;
                }
            }

            /// <summary>
            /// Gets a family's payments and adds info on how much they have been applied
            /// Does not filter for remaining
            /// </summary>
            /// <param name="FamilyID">The FamilyID whose payments are being querried</param>
            public static List<Galsanex.Platform.Application.Payment.Full> GetListForFamilyWithAppliedInfo(Guid FamilyID)
            {
                using (var ctx = Galsanex.Platform.Application.Payment.NewDataContext)
                {
                    var payments = ctx.tw_Payments;

                    // Each payment of the family is paired with all of its application rows across
                    // every invoice.
                    var data =
                        from p in payments
                        let applies = ctx.tw_PaymentAppliedToInvoices.Where(pati => pati.PaymentID == p.PaymentID)
                        where p.ParentID == FamilyID
                        // The applications come first: Mono's LINQ to SQL, reading a collection
                        // placed after the payment, handed the list to p as well (its Amount read
                        // as garbage, and the subtraction below overflowed).
                        select new { applies, p };

                    // The query runs once when ToList is called, and the sums below are worked out
                    // in memory.
                    var toReturn =
                        from x in data.ToList()
                        select new Galsanex.Platform.Application.Payment.Full(x.p)
                        {
                            // The Count check gives 0 for a payment with no rows. For example, a
                            // payment of 100 with rows of 30 and 20 gets AmountApplied 50 and
                            // AmountUnapplied 50.
                            AmountApplied = x.applies.Count() > 0 ? x.applies.Sum(s => s.Amount) : 0M,
                            AmountUnapplied = x.p.Amount - (x.applies.Count() > 0 ? x.applies.Sum(s => s.Amount) : 0M)
                        };

                    return toReturn.ToList();
                }
            }
        }
    }
}
