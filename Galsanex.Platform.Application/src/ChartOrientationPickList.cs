/*
 * Offers two chart orientation choices, stored as "time-x" and "time-y".
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{

    public class ChartOrientationPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// TimeAcrossedBottom stores "time-x", and its label gives one bar per date range, or one
        /// per lead status when grouping by date range. TimeOnLeftSide stores "time-y", and its
        /// label gives one bar per group.
        /// </summary>
        public const string TimeAcrossedBottom = "time-x";
        public const string TimeOnLeftSide = "time-y";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(){
                new PickListItem("Each bar represents a date range (note: if 'Group By' is Date Range, then each bar represent a Lead Status instead)", TimeAcrossedBottom),
                new PickListItem("Each bar represents a group (see 'Group By')", TimeOnLeftSide)
            };
        }

    }
}
