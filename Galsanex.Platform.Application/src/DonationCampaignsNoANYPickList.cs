/*
 * Lists every donation campaign from an unfiltered search as a pick list valued by campaign ID,
 * with no catch-all entry.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class DonationCampaignsNoANYPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // When the search returns no page, an empty list is used so the result is never null.
            var items = DonationCampaign.App.Search(null).PagedData ?? new List<DonationCampaign.Full>();

            // The descending boolean sort lists active campaigns before inactive ones, each group
            // ordered by title; inactive labels carry an italic HTML note.
            var picklist = items.OrderByDescending(x => x.Active).ThenBy(x => x.Title).Select(x => new PickListItem()
                            {
                                Text = string.Format("{0}{1}", x.Title, x.Active ? "" : " <i>(inactive)</i>"),
                                Value = x.DonationCampaignID.ToString(),
                            }).ToList();
            return picklist;
        }
    }
}
