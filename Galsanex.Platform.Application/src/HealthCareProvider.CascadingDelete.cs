/*
 * Delete hook for health care providers: for a provider it opens a read-committed transaction, may
 * attach a confirmation request carrying collected warning text, and completes the transaction
 * only when no error was recorded.
 */
using System.Transactions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;


namespace Galsanex.Platform.Application
{
    partial class HealthCareProvider
    {
        #region Cascading Delete Class

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                HealthCareProvider me = to_delete as HealthCareProvider;

                // Objects of any other type pass through with a successful result.
                if (me == null)
                    return vrc;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string warning = "";

                    // A confirmation request is added only when warning text exists and nothing
                    // has failed; the message joins a prompt and the warning with HTML line
                    // breaks.
                    if (!string.IsNullOrEmpty(warning) && vrc.WasSuccessful)
                    {
                        vrc.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RequestConfirmation,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warning
                        });
                    }
                    if (vrc.WasSuccessful) ts.Complete();
                    return vrc;
                }
            }
        }
        #endregion
    }
}
