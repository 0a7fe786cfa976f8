/*
 * Builds the campaign pick list from an unfiltered search, valued by campaign ID, with an "Any
 * Campaign" entry whose value is the literal "ANY".
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class DonationCampaignsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = DonationCampaign.App.Search(null).PagedData ?? new List<DonationCampaign.Full>();

            // Active campaigns sort first, then alphabetically by title; inactive ones show as,
            // for example, "Fall Drive <i>(inactive)</i>".
            var picklist = items.OrderByDescending(x => x.Active).ThenBy(x => x.Title).Select(x => new PickListItem()
                            {
                                Text = string.Format("{0}{1}", x.Title, x.Active ? "" : " <i>(inactive)</i>"),
                                Value = x.DonationCampaignID.ToString(),
                            }).ToList();
            // The catch-all entry is inserted only after sorting, so it always sits at the top of
            // the list.
            picklist.Insert(0, new PickListItem("Any Campaign", "ANY"));
            return picklist;
        }
    }
}
