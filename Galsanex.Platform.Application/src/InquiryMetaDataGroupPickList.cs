/*
 * Builds a pick list from the metadata group named by the InquiryMetaDataGroupID client setting,
 * turning each display item into an entry whose text is its title and whose value is its key.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class InquiryMetaDataGroupPickList: PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();

            Guid? metaDataGroupID = InquiryMetaDataGroupID.GetValue();

            // When the setting holds no group ID the list comes back empty, not null.
            if (metaDataGroupID.HasValue)
            {
                var items_Main = MetaDataGroup.App.GetItemsForDisplay(metaDataGroupID.Value);


                foreach (var item in items_Main)
                {
                    items.Add(new PickListItem(item.Title, item.Key));
                }
            }
            return items;
        }
    }
}
