/*
 * Builds the single row of an invoice report. Run loads the invoice with its line items and copies
 * it onto a new row. It then sets company details from client settings, billing details, payment
 * schedules, and the amounts paid and still due. The class is both the datasource and its row
 * type, and the result list always holds one row. ValidateParameters only rejects an empty
 * InvoiceID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Invoices
{
	public class SingleInvoiceQuery : GalsanexReportDatasourceBase<SingleInvoiceQuery.Parameters, SingleInvoiceQuery>
	{
		public class Parameters
		{
			public Guid InvoiceID { get; set; }
		}

		public override ValidationResultCollection ValidateParameters(Parameters Parameters)
		{
			var results = ValidationResultCollection.Success;
			if (Parameters.InvoiceID == Guid.Empty)
				results.AddResult(nameof(Parameters.InvoiceID), "InvoiceID is required but was empty.");
			return results;
		}

		public override List<SingleInvoiceQuery> Run(Parameters Parameters)
		{
			var results = new List<SingleInvoiceQuery>();

			var invoiceID = Parameters.InvoiceID;

			var invoice = Invoice.App.GetWithLineItems(invoiceID);
			var row = new SingleInvoiceQuery();
			// The copy comes first, so every explicit assignment below wins over whatever it set.
			Extension.CopyProperties(row, invoice);

			// Convert.ToDateTime turns a null value into DateTime.MinValue rather than throwing.
			row.InvoiceDate = Convert.ToDateTime(invoice.InvoiceDate);
			// The company address comes from client settings and is passed no country.
			row.CompanyAddress = AddressHelper.MakeAddressForReport(ClientSettings.CompanyAddressLine1.GetValue(),
				ClientSettings.CompanyAddressLine2.GetValue(),
				ClientSettings.CompanyCity.GetValue(),
				ClientSettings.CompanyState.GetValue(),
				ClientSettings.CompanyZipCode.GetValue(), null);

			row.CompanyName = ClientSettings.CompanyName.GetValue();
			row.CompanyPhone = ClientSettings.CompanyPhoneNumber.GetValue();
			row.CompanyEmailAddress = ClientSettings.CompanyEmailAddress.GetValue();

			// A null second billing line is passed as an empty string.
			row.BillingAddress = AddressHelper.MakeAddressForReport(invoice.BillingAddress1,
				invoice.BillingAddress2 ?? "",
				invoice.BillingCity,
				invoice.BillingRegion,
				invoice.BillingPostalCode,
				invoice.BillingCountry);
			// A missing first or last name still leaves the separating space.
			row.BillingName = $"{invoice.BillingFirstName} {invoice.BillingLastName}";
			row.BillingPhone = invoice.BillingPhoneNumber;
			row.BillingEmail = invoice.BillingEmail;

			row.LineItems = invoice.LineItems;
			row.InvoiceDescription = invoice.InvoiceDescription;
			row.DisplayNote = invoice.DisplayNote;
			row.Terms = invoice.Terms;

			// Only PagedData is used. Every schedule flag below is true when any one schedule has
			// it, and false when there are no schedules.
			var schedules = PaymentSchedule.App.GetByInvoiceID(invoiceID, null).PagedData;
			row.PaymentSchedules = schedules;
			row.HasPaymentSchedules = schedules.Count() > 0;
			row.HasTerms = string.IsNullOrEmpty(invoice.Terms) == false;
			row.HasNotes = string.IsNullOrEmpty(invoice.DisplayNote) == false || string.IsNullOrEmpty(invoice.InvoiceDescription) == false;
			var paid = PaymentAppliedToInvoice.App.GetTotalAppliedToInvoice(invoiceID);
			row.TotalPaid = paid;
			// StillDue is the amount minus everything applied: an amount of 100 with 40 applied
			// gives 60.
			var stillDue = invoice.Amount - paid;
			row.StillDue = stillDue;
			var invoiceIsCredit = invoice.IsCreditMemo;
			row.IsCreditMemo = invoiceIsCredit;
			row.InvoiceTitle = invoiceIsCredit ? "CREDIT MEMO" : "INVOICE";
			// The comparison flips for credit memos. An invoice of 100 is paid in full once 100 or
			// more is applied. A credit memo of -50 is paid in full once the applied total is -50
			// or lower.
			row.PaidInFull = invoiceIsCredit ? stillDue >= decimal.Zero : stillDue <= decimal.Zero;

			var overduePayments = schedules.Where(x => x.Overdue);
			row.Overdue = overduePayments.Count() > 0;
			row.PastDue = schedules.Where(x => x.IsPastDue).Count() > 0;
			row.Outstanding = schedules.Where(x => x.Outstanding).Count() > 0;

			results.Add(row);
			return results;
		}

		public string BillingName { get; set; }
		public string CompanyName { get; set; }
		public string CompanyAddress { get; set; }
		public string CompanyPhone { get; set; }
		public string CompanyEmailAddress { get; set; }
		public string BillingAddress { get; set; }
		public string BillingPhone { get; set; }
		public string BillingEmail { get; set; }
		public string ShippingAddress { get; set; }
		public DateTime InvoiceDate { get; set; }
		public string InvoiceNumber { get; set; }
		public string InvoiceDescription { get; set; }
		public string DisplayNote { get; set; }
		public bool PaidInFull { get; set; }
		public decimal Amount { get; set; }
		public decimal ShippingAmount { get; set; }
		public decimal TaxAmount1 { get; set; }
		public decimal TaxAmount2 { get; set; }
		public decimal SubTotal { get; set; }
		public decimal TotalPaid { get; set; }
		public decimal StillDue { get; set; }
		
		public List<InvoiceLineItem> LineItems { get; set; }

		public string Terms { get; set; }
		public string PaymentPlanTitle { get; set; }

		public List<PaymentSchedule.Full> PaymentSchedules { get; set; }
		public bool HasPaymentSchedules { get; set; }
		public bool HasTerms { get; set; }
		public bool HasNotes { get; set; }
		public bool PastDue { get; set; }
		public bool Outstanding { get; set; }
		public bool Overdue { get; set; }
		public bool IsCreditMemo { get; set; }
		public string InvoiceTitle { get; set; }
	}
}
