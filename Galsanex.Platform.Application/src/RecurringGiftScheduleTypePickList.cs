/*
 * Offers the two recurring schedule types with explanatory labels, storing the short constants
 * Periodic and DaysOfMonth as values. SetDefaults switches the pick list to single-selection mode,
 * so only one type can be chosen.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application {
    public class RecurringGiftScheduleTypePickList : PickList {

        public const string Periodic = "Periodic";
        public const string DaysOfMonth = "DaysOfMonth";

        public override List<PickListItem> GetItems(object key) {

            var items = new List<PickListItem>();
            items.Add(new PickListItem("Periodic (Per Week/Month/Year)", Periodic));
            items.Add(new PickListItem("Days of Month (ex: On the 1st, 15th of each month)", DaysOfMonth));
            return items;
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config) {
            config.Mode = PicklistMode.Single;
            return config;
        }

    }
}
