/*
 * Builds a pick list of all donation appeals keyed by ID, headed by an "ANY" entry that stands for
 * no appeal restriction.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class DonationAppealsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = DonationAppeal.App.Search(null).PagedData ?? new List<DonationAppeal.Full>();

            // Active appeals sort ahead of inactive ones, then by title; "Gala" when inactive
            // shows as "Gala <i>(inactive)</i>".
            var picklist = items.OrderByDescending(x => x.Active).ThenBy(x => x.Title).Select(x => new PickListItem()
                            {
                                Text = string.Format("{0}{1}", x.Title, x.Active ? "" : " <i>(inactive)</i>"),
                                Value = x.DonationAppealID.ToString(),
                            }).ToList();
            // The catch-all entry is inserted at index 0 after sorting, so it stays first even
            // above active appeals.
            picklist.Insert(0, new PickListItem("Any Appeal", "ANY"));
            return picklist;
        }
    }
}
