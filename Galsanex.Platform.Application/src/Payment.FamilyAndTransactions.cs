/*
 * Holds the Payment business-logic queries and workflows for families and gateway transactions.
 * These cover listing a family's unapplied payments, listing the distinct parent classes of
 * payments, reassigning a payment to a family, and pre-filling a payment for a family's open
 * balance. The rest reconcile gateway transaction details into a status timeline. Each data query
 * opens its own PlatformDataContext and finishes reading before the context is disposed.
 * AssignToFamily works as two calls: first with Confirmed null to get a prompt, then with
 * Confirmed true to perform the update.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Common;
using Galsanex.Common.Admin;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Payment : GalsanexPlatformObject<Payment, Data.tw_Payment>, IFilterable
    {
        #region Business Logic class
        public partial class App : GalsanexCrudApplicationLogic<Payment, Data.tw_Payment, @Full, Guid, App>
        {
            /// <summary>
            /// Returns the family's payments that have no applied-to-invoice row. The left join via
            /// DefaultIfEmpty yields a null match exactly when no application exists. The context
            /// is passed to Apply so the paging runs before the using block disposes it.
            /// </summary>
            public static PagedResult<Payment.Full> SearchUnappliedForFamily(Guid FamilyID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var payments = search_query(ctx);
                    var query = (from p in payments
                                 from pati in ctx.tw_PaymentAppliedToInvoices.Where(w => w.PaymentID == p.PaymentID).DefaultIfEmpty()
                                 where p.ParentID == FamilyID
                                    && pati == null
                                 select p);
                    return query.Apply(ctx, modifier);
                }
            }

            public static List<SystemClass> GetAllParentTypes(QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var payment = ctx.tw_Payments;
                    var sysclass = ctx.tw_SystemClasses;

                    // Joining and then grouping by SystemClassID yields one SystemClass per class
                    // referenced by at least one payment. Payments whose parent class has no
                    // matching row are dropped by the inner join.
                    var query = from p in payment
                                join s in sysclass on p.ParentSystemClassID equals s.SystemClassID
                                group new { pay = p, sys = s } by s.SystemClassID into grp
                                select new SystemClass(grp.Select(y => y.sys).FirstOrDefault()); // Make sure to pick only FIRST from each group!
                    var pl = query.ToList();
                    return pl;
                }
            }
            #region Method : AssignToFamily
            public static ValidationResultCollection AssignToFamily(Guid PaymentID, Guid FamilyID, bool? Confirmed)
            {
                var vrc = ValidationResultCollection.Success;
                // Any existing invoice application blocks reassignment, so an error is added and
                // the later steps are skipped.
                var pats = PaymentAppliedToInvoice.App.GetByPaymentID(PaymentID, null).PagedData;
                if (pats != null && pats.Count > 0)
                {
                    vrc.AddResult("", $"Payments are applied to {pats.Count}. Please remove the payment from {string.Join(", ", pats.Select(x => x.InvoiceTitle))} before assigning the payment to a Family");
                }

                if (vrc.WasSuccessful)
                {
                    // A null Confirmed only adds a prompt-level result for the caller to show.
                    // False falls through both branches and returns without changing anything.
                    if (!Confirmed.HasValue)
                    {
                        vrc.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Promt,
                            Message = "Are you sure you want to assign this payment to the selected Family?"
                        });

                    }
                    else if (Confirmed == true)
                    {
                        var p = Payment.App.Get(PaymentID);
                        p.ParentID = FamilyID;
                        // The parent pair is set to the family id plus the Family system class,
                        // the same pair ApplyToFamily builds.
                        p.ParentSystemClassID = new Family().GetSystemClassId();
                        vrc += Payment.App.Update(p);
                        if (vrc.WasSuccessful)
                        {
                            var fam = Family.App.Get(FamilyID);
                            // The family's account title is attached as Data only after the update
                            // succeeds.
                            vrc.Data = new
                            {
                                Title = fam.AccountTitle
                            };
                        }


                    }

                }
                return vrc;
            }
            /// <summary>
            /// Builds a pre-filled payment for a family without saving it, or returns null for an
            /// empty id. A null family balance becomes an amount of 0.
            /// </summary>
            public static Payment.Full ApplyToFamily(Guid FamilyID)
            {
                if (FamilyID == Guid.Empty) return null;
                Family.Full fam = Family.App.GetFull(FamilyID);
                Payment.Full obj = new Payment.Full(New());
                obj.Amount = fam.Balance ?? 0;
                // C2 uses the current culture. For example, 125.5 shows as $125.50 under en-US.
                obj.AmountDisplay = string.Format("{0:C2}", obj.Amount);
                obj.ParentID = FamilyID;
                obj.ParentSystemClassID = new Family().GetSystemClassId();
                var invoices = Invoice.App.GetByFamilyID(FamilyID, null).PagedData;
                // Get Invoices that are not paid in full
                obj.FamilyInvoices = invoices.Where(x => !x.IsCreditMemo && !x.PaidInFull && x.TypeCode != "JalmeVo").ToList();
                // Credit memos carry negative StillDue, so the sum is made positive. For example,
                // -40 and -10 sum to -50, giving an available credit of 50.
                obj.AvailableCredit = Math.Abs(invoices.Where(x => x.IsCreditMemo && x.TypeCode != "JalmeVo").Sum(x => x.StillDue ?? 0));
                // Populate address if possible
                var inv = obj.FamilyInvoices.FirstOrDefault();
                if (null != inv && !string.IsNullOrEmpty(inv.BillingAddress1))
                {
                    obj.BillingAddressText = Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(inv.BillingAddress1, inv.BillingAddress2, inv.BillingCity, inv.BillingRegion, inv.BillingPostalCode, inv.BillingCountry);
                }
                else
                    obj.BillingAddressText = "Billing Address is unknown!  Please provide an address";
                obj.ScheduleChoice = "APPLY_TODAY";
                return obj;
            }
            #endregion Method : AssignToFamily
            public static List<Payment.Full> GetByTransactionDetailID(Guid TransactionDetailID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var payments = ctx.tw_Payments;
                    var td = ctx.tw_TransactionDetails;

                    // Inner join from payment to transaction detail, returning every payment
                    // linked to that detail id.
                    var x = from p in payments
                            join t in td on p.PaymentID equals t.PaymentID
                            where t.TransactionDetailID == TransactionDetailID
                            select new Payment.Full(p);

                    return x.ToList();
                }

            }
            #region Transaction Detail Methods...
            public ConsolidatedShape GetConsolidatedForPaymentID(Guid PaymentID, string TransactionId)
            {
                var obj = new ConsolidatedShape();
                // Reconciliation runs first so the logs read below include any refreshed status.
                // On failure, only the first error message is kept and the method still continues.
                var rrs = TransactionDetail.App.ReconcileAuthnetTransaction(TransactionId, PaymentID);
                if (!rrs.WasSuccessful)
                {
                    obj.ErrorMessage = rrs.ExceptionsWarningsAndFatals.Select(x => x.Message).FirstOrDefault();
                    if (!string.IsNullOrEmpty(TransactionId)) obj.TransactionId = TransactionId;
                }

                // Always check the transaction details
                var td = TransactionDetail.App.GetByPaymentIDWithLog(PaymentID);





                if (null != td)
                {
                    obj.SubmittedOn = td.SubmitDateTime.ToProperString();
                    obj.PaymentID = PaymentID;
                    obj.TransactionDetailID = td.TransactionDetailID;
                    obj.TransactionId = td.TransactionId;
                    obj.ExternalTransactionID = td.ExternalTransactionID;
                    // Keeps one log per status, the earliest one for that status. For example,
                    // Pending at 10:00 and 10:05 plus Settled at 11:00 become Pending 10:00 and
                    // Settled 11:00.
                    var distinct = td.TransactionDetailLogs.GroupBy(x => x.TransactionStatus).Select(group =>
                            group.OrderBy(o => o.LogDateTime).First()
                        ).ToList();
                    obj.PaymentID = PaymentID;
                    obj.Rows = new List<ConsolidatedShapeRow>();
                    // Rows are listed newest first, so in the example above Settled 11:00 comes
                    // before Pending 10:00.
                    foreach (var log in distinct.OrderByDescending(x => x.LogDateTime))
                    {
                        var row = new ConsolidatedShapeRow
                        {
                            BarColor = AuthNetTransactionStatusPickList.GetColor(log.TransactionStatus),
                            OccurredOn = log.LogDateTime.ToProperString(),
                            Title = log.TransactionStatus,
                            TransactionDetailLogID = log.TransactionDetailLogID
                        };
                        obj.Rows.Add(row);
                    }
                }

                return obj;
            }
            public ConsolidatedShape GetConsolidatedForTransactionId(string TransactionId)
            {
                // Returns null when no payment matches the transaction id, so no reconciliation
                // happens.
                var payment = GetByTransactionId(TransactionId);
                if (null != payment)
                {
                    return this.GetConsolidatedForPaymentID(payment.PaymentID, TransactionId);
                }
                return null;
            }
            public static ValidationResultCollection GetAuthnetTransactionDetailsWithDelay(string TransactionId
                , Guid PaymentID)
            {
                // Blocks the calling thread for 15 seconds before querying the gateway.
                System.Threading.Thread.Sleep(15000);
                return TransactionDetail.App.ReconcileAuthnetTransaction(TransactionId, PaymentID);
            }

            /// <summary>
            /// Refreshes from the gateway each unresolved transaction whose latest status is still
            /// pending (or has none yet), so its settlement, decline or return reaches the logs.
            /// </summary>
            public static ValidationResultCollection UpdateAuthnetTransactionStatus()
            {
                var results = ValidationResultCollection.Success;
                List<string> pending;
                using (var ctx = NewDataContext)
                {
                    // Selects unresolved details with no status yet or a status containing
                    // "Pending" anywhere in it. The ids are materialized before the context
                    // closes, because each reconcile call works outside it.
                    pending = TransactionDetail.App.search_query(ctx).Where(x => !x.Resolved && (x.CurrentLogStatus == null || x.CurrentLogStatus.Contains("Pending")))
                        .Select(x => x.ExternalTransactionID).ToList();
                }
                // Empty ids are skipped and duplicates removed, so each external id is reconciled
                // once. All outcomes are merged into one collection.
                foreach (var id in pending.Where(x => !string.IsNullOrEmpty(x)).Distinct())
                    results += TransactionDetail.App.ReconcileAuthnetTransaction(id);
                return results;
            }
            #endregion Transaction Detail Methods...
        }

        #endregion
    }
}
