/*
 * Offers five chart date range selection types, each with a descriptive label and a short constant
 * as its stored value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{

    public class ChartDateRangeSelectionTypePickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Labels differ from the stored values. "Range" is shown as "Specific Date Range", "As Of"
        /// as "Before a Chosen Date", "Since" as "After a Chosen Date", "Overall" as "Entire
        /// Academic Year", and "Date Difference" as the "up to ..." choice.
        /// </summary>
        public const string Range = "Range";
        public const string AsOf = "As Of";
        public const string Since = "Since";
        public const string Overall = "Overall";
        public const string DateDiff = "Date Difference";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(){
                new PickListItem("Specific Date Range", Range),
                new PickListItem("Before a Chosen Date", AsOf),
                new PickListItem("After a Chosen Date", Since),
                new PickListItem("Entire Academic Year", Overall),
                new PickListItem("From Start of Academic Year up to ...", DateDiff)
            };
        }

    }
}
