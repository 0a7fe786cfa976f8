/*
 * Offers the fixed set of lookup kinds that can be merged. Each value is a key that
 * TypesMergeItemsPickList switches on, so a new entry here needs a matching case there; otherwise
 * it yields an empty list.
 */
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MergeTypesPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            return new System.Collections.Generic.List<PickListItem>
            {
                new PickListItem( "Address Types", "AddressType" ),
                new PickListItem( "Email Address Types", "EmailType" ),
                new PickListItem( "Heard Abouts", "HeardAbout" ),
                new PickListItem( "Note Types", "NoteType" ),
                new PickListItem( "Phone Number Types", "PhoneNumberType" ),
            };
        }
    }
}
