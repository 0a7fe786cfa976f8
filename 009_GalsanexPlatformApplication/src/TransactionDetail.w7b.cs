using System;
using System.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	public partial class TransactionDetail
	{
		public partial class App
		{
			/// <summary>
			/// Refuses a transaction detail's adjustment whose amount applied to the invoice is
			/// greater than the invoice's amount (InvoiceAmount).
			/// </summary>
			public static ValidationResultCollection AllowTrueAdjustmentOnInvoiceAdjustment(Guid InvoiceID, Guid TransactionDetailID, decimal InvoiceAmount)
			{
				var results = ValidationResultCollection.Success;
				using (var ctx = TransactionDetail.NewDataContext)
				{
					var applied = (from t in ctx.tw_TransactionDetails
								   join a in ctx.tw_PaymentAppliedToInvoices on t.PaymentID equals a.PaymentID
								   where t.TransactionDetailID == TransactionDetailID && a.InvoiceID == InvoiceID
								   select (decimal?)a.Amount).Sum() ?? 0m;
					if (Math.Abs(applied) > InvoiceAmount)
						results.AddResult("Amount", string.Format("Adjustment amount applied to the invoice ({0:C}) is greater than the invoice amount ({1:C})", Math.Abs(applied), InvoiceAmount));
				}
				return results;
			}
		}
	}
}
