/*
 * Carries the current state of one invoice as plain properties: identifiers, decimal amounts,
 * overdue and due-today figures, lists of applied payments and payment schedules, and a nested
 * status object. It has no logic, so every value is set by the code that builds it.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public class InvoiceLatestInformation
	{
		public Guid InvoiceID { get; set; }
		public Guid? FamilyID { get; set; }
		/// <summary>
		/// Invoice and next payment dates are held as strings rather than DateTime values.
		/// </summary>
		public string InvoiceDate { get; set; }
		public string InvoiceNumber { get; set; }
		public string StatusDescription { get; set; }
		public InvoiceLatestStatus Status { get; set; }
		public List<PaymentAppliedToInvoice.Full> Payments { get; set; }
		public List<PaymentSchedule.Full> PaymentSchedules { get; set; }
		public bool PaidInFull { get; set; }
		public decimal Amount { get; set; }
		public decimal AmountRemaining { get; set; }
		public bool Overdue { get; set; }
		public decimal OverdueAmount { get; set; }
		public string NextPaymentDate { get; set; }
		public bool DueToday { get; set; }
		public decimal DueTodayAmount { get; set; }
		public decimal? NextPaymentAmount { get; set; }
		public bool CanMakePayment { get; set; }
		/// <summary>
		/// Two view and command pairs, one for making a payment and one for viewing the invoice.
		/// </summary>
		public string MakePaymentView { get; set; }
		public string MakePaymentCommand { get; set; }
		public string ViewInvoiceView { get; set; }
		public string ViewInvoiceCommand { get; set; }
		public bool MoreThanOnePaymentSchedule { get; set; }
		public bool MoreThanOnePayment { get; set; }
	}
}
