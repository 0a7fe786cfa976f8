using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Static three-way filter for a negated flag column (such as Inactive): "Active" keeps the
    /// rows whose flag is false, "Inactive" those whose flag is true, "All" does not filter.
    /// </summary>
    public class BoolColumnFilterNot : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Active", "false"));
            items.Add(new PickListItem("Inactive", "true"));
            items.Add(new PickListItem("All", (string)null));

            return items;
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.Static;
            return config;
        }
    }
}
