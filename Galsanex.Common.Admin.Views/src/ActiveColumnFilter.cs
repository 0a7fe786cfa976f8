/*
 * Supplies a fixed three-item pick list for filtering by active state: Active maps to "true",
 * Inactive to "false", and All to a null value.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class ActiveColumnFilter : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Active", "true"));
            items.Add(new PickListItem("Inactive", "false"));
            // The cast selects the string overload of the constructor for the null value.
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
