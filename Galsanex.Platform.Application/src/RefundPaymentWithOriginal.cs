/*
 * Groups a refund payment and its transaction detail with the original payment, its transaction
 * detail, its OriginalPati record and its invoice.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
	public class RefundPaymentWithOriginal {

		public Payment.Full RefundPayment { get; set; }
		public TransactionDetail RefundTransactionDetail { get; set; }
		public TransactionDetail OriginalTransactionDetail { get; set; }

		public Payment.ApiResult OriginalPayment { get; set; }

		public PaymentAppliedToInvoice.ApiResult OriginalPati { get; set; }
		public Invoice.ApiResult OriginalInvoice { get; set; }

	}
}
