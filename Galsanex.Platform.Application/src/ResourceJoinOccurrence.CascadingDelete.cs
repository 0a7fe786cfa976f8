/*
 * Runs before a link is deleted and can return a Critical warning asking the user to confirm; an
 * object that is not a link gets success at once.
 */
using System;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class ResourceJoinOccurrence 
    {
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, DataContext ctx)
            {
                var avrc = ValidationResultCollection.Success;
                var item = to_delete as ResourceJoinOccurrence;
                if (item == null) return avrc;

                using (var t = TransactionHelper.NewReadCommitted())
                {
                    var message = "";
                    // A non-empty message would add a Critical result with a confirmation prompt
                    // placed before it, but only while the result is still successful.
                    if (!String.IsNullOrEmpty(message)) if (avrc.WasSuccessful) avrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Critical, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
                    // The read-committed scope is completed only when no blocking result was
                    // added.
                    if (avrc.WasSuccessful) t.Complete();
                    return avrc;
                }
            }


        }
    }
}
