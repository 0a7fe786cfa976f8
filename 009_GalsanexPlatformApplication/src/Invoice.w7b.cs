using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Invoice
    {
        public partial class App
        {
            /// <summary>
            /// The full invoice with its TrueAdjustments: the transaction details (resolved returns
            /// and refunds) whose Adjustment payment is applied to it; null when no invoice has the ID.
            /// </summary>
            public static Full NEWGetFull(Guid InvoiceID)
            {
                var invoice = GetFull(InvoiceID);
                if (invoice == null)
                    return null;
                using (var ctx = NewDataContext)
                {
                    invoice.TrueAdjustments = ctx.tw_TransactionDetails
                        .Where(t => ctx.tw_PaymentAppliedToInvoices.Any(a => a.PaymentID == t.PaymentID && a.InvoiceID == InvoiceID && a.tw_Payment.PaymentType == "Adjustment"))
                        .ToList().Select(t => new TransactionDetail(t)).ToList();
                }
                return invoice;
            }
        }

        public partial class Full
        {
            public List<TransactionDetail> TrueAdjustments { get; set; }
        }
    }
}
