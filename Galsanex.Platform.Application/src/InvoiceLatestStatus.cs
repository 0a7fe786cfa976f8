/*
 * Holds one invoice status: an enum value, the payment type and identifier, a decline code and
 * date as strings, and the total, paid and remaining amounts as decimals.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public class InvoiceLatestStatus
	{
		public InvoiceLatestStatusEnum Status	{ get; set; }
		public string	 TypeOfPayment	{ get; set; }
		public string PaymentIdentifier	{ get; set; }
		public string DeclinedCode	{ get; set; }
		public string DeclinedDate	{ get; set; }
		public decimal Amount	{ get; set; }
		public decimal AmountPaid	{ get; set; }
		public decimal AmountRemaining	{ get; set; }
	}
}
