/*
 * Gives a two-way completion choice for donations.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class DonationPaidInFullPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Values are the lowercase strings "true" and "false"; the labels are display text
            // only.
            items.Add(new PickListItem("Complete", "true"));
            items.Add(new PickListItem("Incomplete", "false"));

            return items;
        }
    }
}
