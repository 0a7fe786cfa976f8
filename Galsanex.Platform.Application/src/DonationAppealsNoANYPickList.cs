/*
 * Turns every donation appeal from an unfiltered search into a pick list keyed by appeal ID, with
 * no catch-all entry.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class DonationAppealsNoANYPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A null page of results becomes an empty list, so the method returns an empty pick
            // list rather than null.
            var items = DonationAppeal.App.Search(null).PagedData ?? new List<DonationAppeal.Full>();

            // Sorting descending on a boolean puts true first, so active appeals lead and each
            // group is alphabetical; inactive titles get an italic HTML suffix.
            var picklist = items.OrderByDescending(x => x.Active).ThenBy(x => x.Title).Select(x => new PickListItem()
                            {
                                Text = string.Format("{0}{1}", x.Title, x.Active ? "" : " <i>(inactive)</i>"),
                                Value = x.DonationAppealID.ToString(),
                            }).ToList();
            return picklist;
        }
    }
}
