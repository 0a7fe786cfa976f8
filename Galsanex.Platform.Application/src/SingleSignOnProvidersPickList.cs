/*
 * Offers single sign-on provider filters. The "All" item stores the literal text "null", not a
 * null reference, so consumers must compare against that string.
 */
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class SingleSignOnProvidersPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            return new System.Collections.Generic.List<PickListItem> { new PickListItem( "All", "null" ), new PickListItem( "Google", "Google" ), new PickListItem( "Facebook", "Facebook" ) };
        }
    }
}
