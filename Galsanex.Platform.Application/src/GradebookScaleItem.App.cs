/*
 * Supplies data access, query helpers and delete handling for gradebook scale items. Its data
 * context is a platform context built from the inherited connection string. The static
 * NewDataContext property reaches that context through a throwaway instance, because
 * GetDataContext is an instance member. The nested App class narrows the inherited CRUD search and
 * creation to one gradebook. CascadingDelete runs its pre-delete check inside a read-committed
 * transaction scope.
 */
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Application;
using logic = Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Data.Linq.Mapping;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    public partial class GradebookScaleItem :
        GalsanexPlatformObject<GradebookScaleItem, Data.tw_GradebookScaleItem>
    {
        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a query run for up to ten hours before
            // it times out.
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static Data.PlatformDataContext NewDataContext
        {
            // Each read builds a new context, so callers get a fresh one every time and should
            // dispose it.
            get { return new GradebookScaleItem().GetDataContext() as Data.PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Always throws, so any caller that asks this type for a system class id fails at this
            // point.
            throw new Exception(string.Format("The type GradebookScaleItem does not have its SystemClassId set!"));
        }

        #region secure object
        public override string SecurableName
        {
            get { return "GradebookScaleItem"; }
        }
        #endregion

        #region application logic
        public class App :
            GalsanexCrudApplicationLogic<GradebookScaleItem, Data.tw_GradebookScaleItem, Full, Guid, App>
        {
            public static PagedResult<Full> GetByGradebookID(Guid GradebookID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the modifier that was passed in, so a caller that reuses
                // the same modifier keeps this gradebook filter on later searches.
                modifier.AddColumnFilter(new ColumnFilter("GradebookID", typeof(Guid).ToString(), GradebookID.ToString()));
                return Search(modifier);
            }

            public static GradebookScaleItem NewWithGradebookID(Guid GradebookID)
            {
                // Passes GradebookID to the inherited New under a key that matches the property's
                // name.
                GradebookScaleItem ret = New(new ParameterDictionary().AddTo("GradebookID", GradebookID));
                return ret;
            }
        }
        #endregion


        public class SystemFilters
        {
        }

        #region cascading delete
        public class CascadingDelete : logic.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                GradebookScaleItem govobj = to_delete as GradebookScaleItem;
                // Anything other than a scale item passes through with the initial result
                // unchanged.
                if (govobj == null) return ret;

                using (TransactionScope tran = TransactionHelper.NewReadCommitted())
                {
                    string impactInfo = "";
                    if (!string.IsNullOrEmpty(impactInfo) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + impactInfo });
                    // Completing the scope commits; if it is skipped, disposing the scope at the
                    // end of the using block rolls it back.
                    if (ret.WasSuccessful)
                        tran.Complete();

                    return ret;
                }
            }
        }
        #endregion

        #region partial sections
        #endregion
    }
}
