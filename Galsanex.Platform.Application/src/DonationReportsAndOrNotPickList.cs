/*
 * Supplies a fixed choice of Not, And and Or for donation reports, each item using the same text
 * as label and value, so a selection is compared against the public constants.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class DonationReportsAndOrNotPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string And = "And";
        public const string Or = "Or";
        public const string Not = "Not";
        public override List<Common.Admin.Views.PickListItem> GetItems(object key)
        {
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>();
            // Not is listed first, ahead of And and Or.
            items.Add(new Common.Admin.Views.PickListItem(DonationReportsAndOrNotPickList.Not, DonationReportsAndOrNotPickList.Not));
            items.Add(new Common.Admin.Views.PickListItem(DonationReportsAndOrNotPickList.And, DonationReportsAndOrNotPickList.And));
            items.Add(new Common.Admin.Views.PickListItem(DonationReportsAndOrNotPickList.Or, DonationReportsAndOrNotPickList.Or));
            return items;
        }
    }
}
