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
            /// The invoice as the search reads it (what is paid and still due), with HasPayments set
            /// when any payment is applied to it; null when no invoice has the ID.
            /// </summary>
            public static Full GetWithOverdue(Guid InvoiceID)
            {
                var invoice = SearchForIDs(new List<Guid> { InvoiceID }).FirstOrDefault();
                if (invoice == null)
                    return null;
                var payments = PaymentAppliedToInvoice.App.GetByInvoiceID(InvoiceID).PagedData;
                invoice.HasPayments = payments != null && payments.Count > 0;
                return invoice;
            }
        }

        public partial class Full
        {
            /// <summary>What the invoice still asks for: StillDue from the search, else Amount less TotalPaid.</summary>
            public decimal Balance => StillDue ?? Amount - TotalPaid.GetValueOrDefault();
            public decimal? RemainingAmount => Balance;
            public decimal? TotalDue => Balance;

            public bool HasPayments { get; set; }
            public bool Selected { get; set; }

            // Form values: applying a family's credit, attaching a transaction detail, splitting.
            public decimal AvailableCredit { get; set; }
            public decimal AmountToApply { get; set; }
            public decimal AmountToAttach { get; set; }
            public decimal OriginalPercentage { get; set; }
            public decimal OriginalAmount { get; set; }
            public Guid? NewFamilyID { get; set; }
            public decimal NewPercentage { get; set; }

            // The owner as a person or a company, and the person's address.
            public Guid? PersonID { get; set; }
            public string PersonTitle { get; set; }
            public Guid? CompanyID { get; set; }
            public string CompanyTitle { get; set; }
            public Guid? AddressID { get; set; }

            /// <summary>The payment profile of the invoice's payment plan (auto pay).</summary>
            public Guid? PaymentPlanExternalPaymentProfileID { get; set; }
        }
    }
}
