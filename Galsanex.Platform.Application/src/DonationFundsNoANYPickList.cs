/*
 * Lists every fund from an unfiltered search as a pick list valued by fund ID, with no catch-all
 * entry.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
                             
namespace Galsanex.Platform.Application
{
    public class DonationFundsNoANYPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A null page falls back to an empty fund list, so the method yields an empty pick
            // list instead of null.
            var items = Fund.App.Search(null).PagedData ?? new List<Fund.Full>();

            // Sorting by Active descending shows active funds first, each group alphabetical by
            // title; inactive funds gain an italic HTML suffix.
            var picklist = items.OrderByDescending(x => x.Active).ThenBy(x => x.Title).Select(x => new PickListItem()
                            {
                                Text = string.Format("{0}{1}", x.Title, x.Active ? "" : " <i>(inactive)</i>"),
                                Value = x.FundID.ToString(),
                            }).ToList();
            return picklist;
        }
    }
}
