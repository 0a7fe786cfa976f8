/*
 * Gives a completion filter for thank-you records with an extra choice for all.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ThankYouCompletedPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // The All entry's value is the string "null", not a null reference.
            List<PickListItem> items = new List<PickListItem>() { 
                new PickListItem("Incomplete","false"), 
                new PickListItem("Completed","true"),
                new PickListItem("All","null")
            };

            return items;
        }

    }
}
