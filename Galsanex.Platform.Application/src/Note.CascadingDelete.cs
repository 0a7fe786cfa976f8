/*
 * Runs the check that comes before a note is deleted. OnBeforeDelete lets any object that is not a
 * Note pass with the starting success result. For a Note it opens a read-committed transaction
 * scope and adds a confirmation result only when warning text has been gathered. It completes the
 * scope only while the results are still successful.
 */
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class Note
    {
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                Note to_delete_object = to_delete as Note;
                // The as-cast gives null for objects that are not a Note, so those return the
                // initial success collection without opening a transaction.
                if (to_delete_object == null) return results;

                using (TransactionScope p_Scope = TransactionHelper.NewReadCommitted())
                {
                    #region Confirmation messages
                    string confirm_warnings = "";

                    // A confirmation-level result is added only when some warning text exists and
                    // no earlier result has failed.
                    if (!string.IsNullOrEmpty(confirm_warnings) && results.WasSuccessful)
                        results.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            Message =
                                "Are you sure you want to delete this record?<br/><br/>" + confirm_warnings
                        });
                    #endregion

                    // A TransactionScope disposed without Complete does not commit, so a failed
                    // result leaves the transaction uncommitted.
                    if (results.WasSuccessful) p_Scope.Complete();

                    return results;
                }
            }
        }
    }
}
