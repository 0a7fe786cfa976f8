/*
 * Plain data holder for one invoice's reminder details: identifiers, amounts, billing contact and
 * dates. It has no logic; attributes tag the decimal fields as money and the dates for
 * date-and-time display.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class PaymentReminder
    {
        public Guid InvoiceID { get; set; }
        
        public string InvoiceNumber { get; set; }
        
        [IsMoney]
        public decimal InvoiceAmount { get; set; }

        public string OwnerDescription { get; set; }

        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime InvoiceDate { get; set; }

        [IsMoney]
        public decimal PaidToDate { get; set; }
        
        [IsMoney]
        public decimal AmountDue { get; set; }
        
        public string BillingEmailAddress { get; set; }
        
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime DueBy { get; set; }
        
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime? LastRemindedOn { get; set; }
        
        [IsMoney]
        public decimal? AmountRemaining { get; set; }

        public string BillingName { get; set; }

        public string BillingAddress { get; set; }
    }
}
