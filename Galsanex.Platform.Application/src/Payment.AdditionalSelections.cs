/*
 * Defines extra named values for payment queries, each an expression over a tw_Payment row rather
 * than a stored column. Some read the payment's own child rows, and others query transaction
 * detail tables through the supplied DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class Payment : GalsanexPlatformObject<Payment, Data.tw_Payment>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Payment, Data.tw_Payment, Full, Guid, App>
        {
            /// <summary>
            /// Builds a new dictionary on each call, and its transaction-detail lookups capture
            /// this Context, so they query through the same DataContext.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_Payment, object>>> AdditionalSelections(DataContext Context)
            {
                // PaymentDescription tries the payment-type collections in a fixed order and keeps
                // the first non-null text, so a payment with only check 1042 gives "Check (1042)".
                // AuthnetCurrentStatus takes the newest log status of the first matching
                // transaction detail. The nullable cast after DefaultIfEmpty makes a payment with
                // no applied invoices sum to 0, so an amount of 100 with applications of 30 and 45
                // leaves 25 unapplied.
                return new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_Payment, object>>>
                {
                    {"PaymentDescription", x => x.tw_PaymentTypeAches.Select(y => "eCheck " + y.BankName + " " + y.AccountType).FirstOrDefault() ??
                                               x.tw_PaymentTypeAdjustments.Select(y => y.Reason == "Credit Memo" ? y.Comments : "Adjustment for " + y.AdjustmentAmount.ToString()).FirstOrDefault() ??
                                               x.tw_PaymentTypeCashes.Select(y => "Cash taken by " + y.TakenByName).FirstOrDefault() ??
                                               x.tw_PaymentTypeChecks.Select(y => "Check (" + y.CheckNumber + ")").FirstOrDefault() ??
                                               x.tw_PaymentTypeCreditCards.Select(y => "Credit Card (" + y.LastFour + ")").FirstOrDefault() ??
                                               x.tw_PaymentTypeExternals.Select(y => y.tw_ExternalPaymentProfile.TypeOfPayment + ", " + y.tw_ExternalPaymentProfile.SubType + " (" + y.tw_ExternalPaymentProfile.QuickIdentifier + ")").FirstOrDefault() ??
                                               x.tw_PaymentTypeOthers.Select(y => "Other: " + y.OtherPaymentType).FirstOrDefault() ?? null
                    },
                    {"IsAuthnet",x => x.TransactionId != null && x.TransactionId != ""},
                    {"AuthnetCurrentStatus",x => Context.GetTable<Data.tw_TransactionDetail>().Where(w => w.PaymentID == x.PaymentID).Select(y => y.tw_TransactionDetailLogs.OrderByDescending(o => o.LogDateTime).Select(s => s.TransactionStatus).FirstOrDefault()).FirstOrDefault()},
                    {"TransactionDetailID",x => Context.GetTable<Data.tw_TransactionDetail>().Where(w => w.PaymentID == x.PaymentID).Select(y => y.TransactionDetailID).FirstOrDefault()},
                    {"AmountApplied",x => x.tw_PaymentAppliedToInvoices.DefaultIfEmpty().Sum(s => (s.Amount as decimal?) ?? 0)},
                    {"AmountUnapplied", x => x.Amount - x.tw_PaymentAppliedToInvoices.DefaultIfEmpty().Sum(s => (s.Amount as decimal?) ?? 0)}
                };
            }
        }
    }
}
