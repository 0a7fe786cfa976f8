/*
 * Lists request batches with requests for the Person class, sorted by title and keyed by batch ID.
 * " (Due on " plus the DueDate text and ")" is appended when DueDate is not empty. Null data
 * returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PersonMPFRequestBatchWithRequestPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var data = MultiPartFormRequestBatch.App.GetWithRequests(new Person().GetSystemClassId());

            if (data != null)
            {
                return data.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title + (string.IsNullOrEmpty(x.DueDate) ? "" : string.Format(" (Due on {0:d})", x.DueDate)), x.MultiPartFormRequestBatchID.ToString())).ToList();
            }

            return null;
        }
    }
}
