/*
 * Offers a cleared filter with three choices whose values are text forms of a nullable boolean.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public class PunishmentClearedPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// The constants are only labels. The stored values are "false" for Uncleared, "true" for
        /// Cleared and "null" for All.
        /// </summary>
        public const string CLEARED = "Cleared";
        public const string UNCLEARED = "Uncleared";
        public const string ALL = "All";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            { 
                new PickListItem(UNCLEARED, "false"), 
                new PickListItem(CLEARED, "true"), 
                new PickListItem(ALL, "null")
            };
        }
    }
}
