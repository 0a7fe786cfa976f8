/*
 * Offers two fixed testing-result filters. The labels are plural, but the stored values are the
 * singular names "Exception" and "Warning".
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TestingResultEnumPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var items = new System.Collections.Generic.List<PickListItem>();

            items.Add( new PickListItem( "Exceptions", "Exception" ) );
            items.Add( new PickListItem( "Warnings", "Warning" ) );

            return items;
        }
    }
}
