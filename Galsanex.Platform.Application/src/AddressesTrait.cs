/*
 * Open-join trait whose target type is Address. On delete it reads the parent's first primary key
 * value and, if that value is a Guid, calls AddressJoin.App.DeleteByParentID with it, merging
 * those results into Success.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class AddressesTrait : OpenJoinTraitAttribute
    {
        /// <summary>
        /// The setter is empty, so assigning TargetType changes nothing and the getter always
        /// returns Address.
        /// </summary>
        public override System.Type TargetType { get { return typeof(Address); } set { } }

        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var ret = ValidationResultCollection.Success;

            // A null parent, an empty key array or a first key that is not a Guid all return
            // Success with nothing deleted.
            if (Parent == null)
                return ret;

            var PrimaryKeys = Parent.PrimaryKeyValues;
            if (PrimaryKeys.Length > 0)
            {
                var ParentID = PrimaryKeys[0] as Guid?;
                if (ParentID.HasValue)
                {
                    ret += AddressJoin.App.DeleteByParentID(ParentID.Value);
                }
            }

            return ret;
        }

    }
}
