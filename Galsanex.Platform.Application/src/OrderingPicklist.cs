/*
 * Offers two sort orders, oldest first and most recent first.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class OrderingPicklist : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Constant names and stored values differ: Ascending stores "OldestFirst" and Descending
        /// stores "MostRecentFirst". Compare stored values with the constants, not with the words
        /// ascending or descending.
        /// </summary>
        public const string Ascending = "OldestFirst";
        public const string Descending = "MostRecentFirst";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(){
                new PickListItem("Oldest First", Ascending),
                new PickListItem("Most Recent First", Descending),
            };
        }

    }
}
