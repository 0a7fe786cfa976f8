/*
 * Runs before a PaymentTypeCreditCard is deleted and returns whether the delete may proceed.
 * Non-card objects pass through at once. For a card, the checks run in a read-committed
 * transaction scope that is completed only when the results stay successful, and a confirmation
 * warning is added only when confirmation text exists.
 */
using System;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;

using System.Transactions;

using System.Data.Linq;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCreditCard
    {
        	public partial class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        	{
				public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
				{
					var results = ValidationResultCollection.Success;

					var obj = to_delete as PaymentTypeCreditCard;
					// Null, or any object that is not a PaymentTypeCreditCard, is reported as a
					// success with no further checks.
					if (obj == null)
						return results;

					// If this scope is disposed without Complete, any work done inside it is
					// rolled back.
					using (var transactionScope = TransactionHelper.NewReadCommitted())
					{

						string confirmation_needed = "";

						// The warning needs both non-empty confirmation text and no earlier
						// failure.
						if (!String.IsNullOrEmpty(confirmation_needed) && results.WasSuccessful)
							results.AddResult(new ValidationResult
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmationNeeded,
								Message = "Are you sure you want to delete this record?<br/><br/>" + confirmation_needed
							});

						if (results.WasSuccessful)
							transactionScope.Complete();

						return results;
					}
				}
        	}
        }
}
