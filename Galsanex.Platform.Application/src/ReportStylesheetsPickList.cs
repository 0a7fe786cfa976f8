/*
 * Returns a fixed two-entry stylesheet list whose display names differ from the stored values
 * "basic" and "banana".
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ReportStylesheetsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            items.Add(new PickListItem("Standard", "basic"));
            items.Add(new PickListItem("Banana Stand", "banana"));
            return items;
        }
    }
}
