/*
 * Offers a served filter in which the constants are labels and the values are boolean-style text.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public class PunishmentServedPickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string UNSERVED = "Unserved";
        public const string SERVED = "Served";
        public const string ALL = "All";

        public override List<PickListItem> GetItems(object key)
        {
            // Unserved maps to "false", Served to "true" and All to "null", listed in that order.
            return new List<PickListItem>() { new PickListItem(UNSERVED, "false"),  new PickListItem(SERVED, "true"),  new PickListItem(ALL, "null") };
        }
    }
}
