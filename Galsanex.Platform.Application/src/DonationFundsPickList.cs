/*
 * Builds the fund pick list from an unfiltered search, keyed by fund ID, and puts an "Any Fund"
 * entry with the value "ANY" in front of it.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class DonationFundsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = Fund.App.Search(null).PagedData ?? new List<Fund.Full>();

            // Active funds come before inactive ones, then by title; an inactive "Library" is
            // shown as "Library <i>(inactive)</i>".
            var picklist = items.OrderByDescending(x => x.Active).ThenBy(x => x.Title).Select(x => new PickListItem()
                            {
                                Text = string.Format("{0}{1}", x.Title, x.Active ? "" : " <i>(inactive)</i>"),
                                Value = x.FundID.ToString(),
                            }).ToList();
            // Inserting at index 0 after the sort keeps the catch-all first.
            picklist.Insert(0, new PickListItem("Any Fund", "ANY"));
            return picklist;
        }
    }
}
