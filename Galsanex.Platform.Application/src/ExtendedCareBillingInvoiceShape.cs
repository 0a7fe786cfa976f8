/*
 * Holds one participant's billing for a period as regular line items plus extra charges, and
 * totals both lists.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlTypes;

namespace Galsanex.Platform.Application
{    
    public class ExtendedCareBillingInvoiceShape
    {
        public ExtendedCareBillingInvoiceShape()
        {
            // Both lists start empty, so TotalCharge returns 0 for a new invoice; a list set to
            // null later makes it throw.
            this.LineItems = new List<ExtendedCareBillingLineItem>();
            this.ExtraCharges = new List<ExtendedCareBillingLineItem>();
        }

        /// <summary>
        /// Sums every Charge in both lists without filtering, so negative charges lower the total;
        /// e.g. 10 and 5 plus extra 2.50 give 17.50.
        /// </summary>
        public decimal TotalCharge()
        {
            decimal result = 0;
            foreach (var lineItem in this.LineItems)
            {
                result += lineItem.Charge;
            }

            foreach (var extraCharge in this.ExtraCharges)
            {
                result += extraCharge.Charge;
            }

            return result;
        }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public List<ExtendedCareBillingLineItem> LineItems { get; set; }

        public List<ExtendedCareBillingLineItem> ExtraCharges { get; set; }

        public Guid ExtendedCareParticipantID { get; set; }

        public string ParticipantName { get; set; }

        public bool Selected { get; set; }
    }
}
