using System;
using System.Linq;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Used for WorkflowState.  Before a state is deleted, it removes the workflow records that belong to that state.
    /// </summary>
    public class WorkflowStatesTrait : TraitAttribute {

        /// <summary>
        /// Removes all workflow records connected to the state being deleted.
        /// </summary>
        /// <returns>The combined result of the removal.</returns>
        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent) {

            // start from a successful result
            ValidationResultCollection result = ValidationResultCollection.Success;

            // if it's null, just get out
            if (Parent == null) return result;

            // get the keys
            object[] keys = Parent.PrimaryKeyValues;

            // if there aren't any, get out
            if (keys.Length == 0) return result;

            // make it a nullable Guid
            Nullable<Guid> StateID = keys[0] as Nullable<Guid>;
            // Only the first primary key is read. If it is not a Guid, "as" yields null, nothing
            // is deleted and success is returned.
            if (StateID.HasValue) { // if it has a value... remove all of those from the workflow entirely

                // Delete them all... all of the connected workflows based on the state itself
                result += WorkflowState.App.DeleteByParentID(StateID.Value);
            }

            // Holds success, or success combined with the outcome of the delete.
            return result;

        } // OnDelete

    } // class WorkflowStatesTrait
} // namespace
