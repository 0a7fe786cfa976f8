/*
 * Supplies the three recurring gift statuses as items labeled in title case while storing the
 * upper-case constants OPEN, CANCELED and EXPIRED. The key is ignored, and a new list is built on
 * each call.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application {
    public class RecurringGiftStatusPickList : PickList {

        public const string OPEN = "OPEN";
        public const string CANCELED = "CANCELED";
        public const string EXPIRED = "EXPIRED";

        public override List<PickListItem> GetItems(object key) {
            var items = new List<PickListItem>() {
                new PickListItem("Open", OPEN),
                new PickListItem("Canceled", CANCELED),
                new PickListItem("Expired", EXPIRED)
            };

            return items;
        }
    }
}
