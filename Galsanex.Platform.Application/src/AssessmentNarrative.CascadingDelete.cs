/*
 * Runs the pre-delete check for assessment narratives inside a read-committed transaction and
 * returns validation results that can ask the user to confirm.
 */
using System;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application
{
    public partial class AssessmentNarrative
    {
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                var p = to_delete as AssessmentNarrative;
                // An object that is not an AssessmentNarrative returns success at once, without
                // opening a transaction.
                if (p == null)
                    return results;
                
                // The scope is completed only when the results succeeded; leaving the using block
                // without Complete rolls the transaction back.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    //get a collection of objects dependent on this one
                    var message = "";

                    // A non-empty dependency message becomes a Question-level result, so the user
                    // is asked to confirm with the message added to the prompt.
                    if (!String.IsNullOrEmpty(message) && results.WasSuccessful)
                        results.AddResult(
                            new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + message
                            });

                    if (results.WasSuccessful)
                        scope.Complete();

                    return results;
                }
            }
        }
    }
}
