/*
 * Lists request batches that have requests, with no class argument, sorted by title, keyed by
 * batch ID and labelled with an optional due date.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MPFRequestBatchAnyWithRequestPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var data = MultiPartFormRequestBatch.App.GetWithRequests();

            if (data != null)
            {
                // An empty DueDate leaves the title alone; otherwise " (Due on " plus the DueDate
                // text and ")" is appended. Null data gives null.
                return data.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title + (string.IsNullOrEmpty(x.DueDate) ? "" : string.Format(" (Due on {0:d})", x.DueDate)), x.MultiPartFormRequestBatchID.ToString())).ToList();
            }

            return null;
        }
    }
}
