using System;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class Address
    {
        public partial class App
        {
            /// <summary>
            /// Saves the changes to the address; when they name an AddressJoinID with an
            /// AddressTypeID, that join's type is set too (as PhoneNumber.App.UpdateWithJoin does).
            /// </summary>
            public static ValidationResultCollection UpdateWithJoin(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var join_id = Changes.GetValueOr<Guid?>("AddressJoinID", null);
                var type_id = Changes.GetValueOr<Guid?>("AddressTypeID", null);
                var result = ValidationResultCollection.Success;
                if (join_id.HasValue && type_id.HasValue)
                {
                    var join = AddressJoin.App.Get(join_id.Value);
                    if (join != null && join.AddressTypeID != type_id.Value)
                    {
                        join.AddressTypeID = type_id.Value;
                        result += AddressJoin.App.Update(join);
                        if (!result.WasSuccessful) return result;
                    }
                }
                return result + Update(PrimaryKeyID, Changes);
            }
        }
    }
}
