using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Marker trait recording the parent type of a join whose other type holds the checkmarks.
    /// </summary>
    public class GenerateReconcileCheckmarks : TraitAttribute
    {
        /// <summary>
        /// Turns on checkmark generation for that type.
        /// </summary>
        /// <param name="ParentTypeOfTheJoinTheOtherTypeIsTheCheckmarks">The parent type of the join whose other type holds the checkmarks</param>
        public GenerateReconcileCheckmarks(Type ParentTypeOfTheJoinTheOtherTypeIsTheCheckmarks)
        {
            ParentType = ParentTypeOfTheJoinTheOtherTypeIsTheCheckmarks;
        }

        /// <summary>
        /// The parent type of the join whose other type holds the checkmarks
        /// </summary>
        public Type ParentType
        { get; set; }
    }
}
