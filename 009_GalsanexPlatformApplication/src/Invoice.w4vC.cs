using System;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Invoice
    {
        public partial class App
        {
            /// <summary>
            /// The invoice with its payment schedules, earliest due first; null when there is no
            /// such invoice.
            /// </summary>
            public static Full GetByWithPaymentSchedules(Guid InvoiceID)
            {
                var invoice = GetFull(InvoiceID);
                if (invoice == null) return null;
                using (var ctx = NewDataContext)
                {
                    invoice.PaymentSchedules = PaymentSchedule.App.search_query_full(ctx).Where(ps => ps.InvoiceID == InvoiceID).OrderBy(ps => ps.PaymentDueDate).ToList();
                }
                return invoice;
            }
        }
    }
}
