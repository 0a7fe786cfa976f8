/*
 * One participant's extended-care billing for a session. It holds charge, fee and overtime totals,
 * invoiced, paid and outstanding amounts, flags such as Selected, and the line items behind them,
 * with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareBillingSummaryInvoiceShape
    {
        public Guid ExtendedCareParticipantID { get; set; }
        public Guid ParticipantID { get; set; }
        public string ParticipantName { get; set; }
        public decimal TotalCharges { get; set; }
        public decimal TotalFees { get; set; }
        public decimal TotalOvertimeCharges { get; set; }
        public decimal SumTotal { get; set; }
        public decimal Invoiced { get; set; }
        public decimal NotInvoiced { get; set; }
        public decimal Paid { get; set; }
        public decimal Outstanding { get; set; }
        public string Program { get; set; }
        public Guid ExtendedCareSessionID { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// LineItems is not initialized, so it stays null until a caller assigns a list.
        /// </summary>
        public List<ExtendedCareBillingLineItem> LineItems { get; set; }
        public bool ShowInvoicedSignups { get; set; }
        /// <summary>
        /// InvoiceDate is a string, not a DateTime, so its format is whatever the filling code
        /// chose.
        /// </summary>
        public string InvoiceDate { get; set; }
        public string StatusCode { get; set; }
        public bool Selected { get; set; }
        public Guid ExtendedCareSessionSignupConfigID { get; set; }
        public string SignupModelCode { get; set; }
        public string BillingType { get; set; }
    }
}
