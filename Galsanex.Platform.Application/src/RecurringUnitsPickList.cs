/*
 * Offers week, month and year as recurrence units. It displays plural-style labels such as Week(s)
 * while storing the constants Weekly, Monthly and Yearly. The key argument is not read.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    public class RecurringUnitsPickList : PickList {

        public const string WEEK = "Weekly";
        public const string MONTH = "Monthly";
        public const string YEAR = "Yearly";

        public override List<PickListItem> GetItems(object key) {
            List<PickListItem> items = new List<PickListItem>() {
                new PickListItem("Week(s)", WEEK),
                new PickListItem("Month(s)", MONTH),
                new PickListItem("Year(s)", YEAR)
        };

            return items;
        }
    }
}
