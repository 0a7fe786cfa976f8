/*
 * Offers the twelve months in calendar order, labelled by English name with the month number as
 * the value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class MonthsPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // Values run from "1" to "12" with no leading zeros, so parsing a value gives the same
            // number as DateTime.Month for that month.
            return new List<PickListItem>() { 
            new PickListItem("January","1"),
            new PickListItem("February","2"),
            new PickListItem("March","3"),
            new PickListItem("April","4"),
            new PickListItem("May","5"),
            new PickListItem("June","6"),
            new PickListItem("July","7"),
            new PickListItem("August","8"),
            new PickListItem("September","9"),
            new PickListItem("October","10"),
            new PickListItem("November","11"),
            new PickListItem("December","12")
            };
        }
    }
}
