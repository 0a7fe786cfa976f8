/*
 * Offers four fixed date range selection modes, and each item uses the same constant as its label
 * and its value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class ChartDateRangeSelectionModePickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// The labels double as stored values, so editing any of these strings changes what is
        /// saved, and the new text stops matching values saved before the edit.
        /// </summary>
        public const string WentIntoStatus = "Went Into Status";
        public const string LeftStatus = "Left Status";
        public const string InStatusDuring = "In Status During";
        public const string NotInStatusDuring = "Not In Status During";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // Items appear in declaration order: Went Into Status, Left Status, In Status During,
            // Not In Status During.
            return new List<PickListItem>(){
                new PickListItem(WentIntoStatus, WentIntoStatus),
                new PickListItem(LeftStatus, LeftStatus),
                new PickListItem(InStatusDuring, InStatusDuring),
                new PickListItem(NotInStatusDuring, NotInStatusDuring)
            };
        }

    }
}
