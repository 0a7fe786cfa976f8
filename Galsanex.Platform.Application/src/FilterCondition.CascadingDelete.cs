using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class FilterCondition
    {
        /// <summary>
        /// Controls cascading deletion
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// This method allows you to specify validation and confirmations for deletion of a specific object
            /// </summary>
            /// <param name="to_delete"></param>
            /// <param name="ctx"></param>
            /// <returns></returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection res = ValidationResultCollection.Success;

                FilterCondition filtercondition = to_delete as FilterCondition;

                // Objects that are not filter conditions pass with no checks.
                if (filtercondition == null)
                    return res;

                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    //Work on building the confirmation message
                    string msg = "";

                    if (!String.IsNullOrEmpty(msg) && res.WasSuccessful)
                        res.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warn,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + msg
                        });

                    // The scope completes only when no failure was collected.
                    if (res.WasSuccessful)
                        ts.Complete();

                    return res;
                }
            }

            /// <summary>
            /// This method allows you to configure cascading deletes for other objects which may hang off this one.  This method is fired after OnBeforeDelete, if validation or confirmation
            /// dialogs were issues, OnDelete will not fire.
            /// </summary>
            /// <param name="Parent"></param>
            /// <returns></returns>
            public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
            {
                ValidationResultCollection res = ValidationResultCollection.Success;

                FilterCondition filtercondition = Parent as FilterCondition;


                // Published nested filters are left alone. Unpublished ones, the quick filters,
                // are handed to DeleteIfNotUsed along with the condition.
                if (filtercondition.FilterID.HasValue)
                {
                    Filter filter = Filter.App.Get(filtercondition.FilterID.Value);

                    if (filter != null)
                    {
                        if (!filter.IsPublished)
                        {
                            res += Filter.App.DeleteIfNotUsed(filter.FilterID);
                        }
                    }
                }

                return res;
            }
        }
    }
}
