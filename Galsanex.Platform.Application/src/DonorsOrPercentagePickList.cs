/*
 * Offers a choice between reporting a count of donors and reporting a percentage. The stored
 * values are the Count and Percentage constants, and the Percentage entry uses the same string as
 * its label.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class DonorsOrPercentagePickList : PickList
    {
        public const string Count = "Count";
        public const string Percentage = "Percentage";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() 
            {

                new PickListItem("Number of", Count),
                new PickListItem(Percentage, Percentage),
            };
        }
    }
}
