/*
 * Offers a completion filter whose values are the text forms of false and true, plus an All entry.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormRequestCompletedPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            items.Add(new Common.Admin.Views.PickListItem("Incomplete", false.ToString()));
            items.Add(new Common.Admin.Views.PickListItem("Completed", true.ToString()));
            // The All entry carries a null value rather than a boolean string, so code reading the
            // selection must handle null separately.
            items.Add(new Common.Admin.Views.PickListItem("All", null));
            return items;
        }
    }
}
