/*
 * Lists request batches that have requests for the Enrollment class, sorted by title, labelled
 * with an optional due date and keyed by batch ID.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class EnrollmentMPFRequestBatchWithRequestPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var data = MultiPartFormRequestBatch.App.GetWithRequests(new Enrollment().GetSystemClassId());

            if (data != null)
            {
                // An empty DueDate adds nothing; otherwise " (Due on " plus the DueDate text and
                // ")" follows the title.
                return data.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title + (string.IsNullOrEmpty(x.DueDate) ? "" : string.Format(" (Due on {0:d})", x.DueDate)), x.MultiPartFormRequestBatchID.ToString())).ToList();
            }

            // A null lookup result is passed on as null, not as an empty list.
            return null;
        }
    }
}
