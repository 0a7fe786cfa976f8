using System;

namespace Galsanex.Platform.Application
{
	public partial class TransactionDetail
	{
		public partial class App
		{
			/// <summary>
			/// Reconciles a gateway transaction that no payment is known for yet (the view's
			/// reconcile action passes only the transaction identifier).
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection ReconcileAuthnetTransaction(string ExternalTransactionID)
			{
				return ReconcileAuthnetTransaction(ExternalTransactionID, null);
			}
		}
	}
}
