/*
 * Validates a filter condition against two rules and reports every failure together rather than
 * stopping at the first.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class FilterCondition
    {
        /// <summary>
        /// Performs validation checks and restraints on type data fields
        /// </summary>
        public class Validates : Common.Lib.Application.Validates
        {
            /// <summary>
            /// Validates FilterCondition
            /// </summary>
            /// <returns></returns>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;

                // This refers to the object being validated.
                FilterCondition filtercondition = this.This as FilterCondition;
                
                // FilterID is nullable, so a condition that nests no filter never fails this
                // check.
                if (filtercondition.FilterID == filtercondition.ParentFilterID)
                {
                    ret += ValidationResult.InvalidField("FilterID", "Filter cannot be the same as Parent Filter!");
                }

                // Because RuntimeParameterTitle starts as "", turning on AllowRuntime without
                // entering a title always fails here.
                if (filtercondition.AllowRuntime && string.IsNullOrEmpty(filtercondition.RuntimeParameterTitle))
                {
                    ret += ValidationResult.InvalidField("RuntimeParameterTitle", "Please indicate the Runtime Instructions.");
                }

                return ret;
            }
        }
    }
}
