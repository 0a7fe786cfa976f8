/*
 * Sets up a search-mode pick list for metadata groups that builds no fixed item list, operating on
 * MetaDataGroup with MetaDataGroupView as the finder.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MetaDataGroupForMPFPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // No items are built here; SetDefaults puts the list in Search mode.
            return null;
        }

        public override Type OperatingOnType
        {
            get
            {
                return typeof(MetaDataGroup);
            }
            // Assignments are ignored, so the type is always MetaDataGroup.
            set
            {
            }
        }

        public override Type FinderType
        {
            get
            {
                return typeof(Views.MetaDataGroupView);
            }
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.Search;
            return config;
        }
    }
}
