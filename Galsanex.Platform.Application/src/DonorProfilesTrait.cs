/*
 * Open-join trait whose target type is DonorProfile. On delete it reads the parent's first primary
 * key value and, if that value is a Guid, calls DonorProfileJoin.App.DeleteByParentID with it,
 * merging the results into Success.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class DonorProfilesTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// The empty setter means TargetType always reads DonorProfile, whatever is assigned.
        /// </summary>
        public override System.Type TargetType { get { return typeof(DonorProfile); } set { } }

        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var ret = ValidationResultCollection.Success;

            // A null parent, empty keys or a non-Guid first key return Success without deleting.
            if (Parent == null)
                return ret;

            var PrimaryKeys = Parent.PrimaryKeyValues;
            if (PrimaryKeys.Length > 0)
            {
                var ParentID = PrimaryKeys[0] as Guid?;
                if (ParentID.HasValue)
                {
                    ret += DonorProfileJoin.App.DeleteByParentID(ParentID.Value);
                }
            }

            return ret;
        }

    }
}
