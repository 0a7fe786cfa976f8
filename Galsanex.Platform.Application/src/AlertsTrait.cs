/*
 * Trait that, when its parent is deleted, takes the parent's first primary key value and, if it is
 * a Guid, passes it to Alert.App.DeleteByParentID, adding the returned results to Success.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class AlertsTrait : TraitAttribute
    {

        public override ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            var ret = ValidationResultCollection.Success;

            // A null parent, an empty key array or a non-Guid first key all return plain Success.
            if (Parent == null)
                return ret;

            var PrimaryKeys = Parent.PrimaryKeyValues;
            if (PrimaryKeys.Length > 0)
            {
                var ParentID = PrimaryKeys[0] as Guid?;
                if (ParentID.HasValue)
                {
                    ret += Alert.App.DeleteByParentID(ParentID.Value);
                }
            }

            return ret;
        }

    }
}
