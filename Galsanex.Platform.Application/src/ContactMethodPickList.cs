/*
 * Supplies no fixed contact methods, because GetItems returns a new empty list on each call.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class ContactMethodPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> RetType = new List<PickListItem>();

            return RetType;
        }

        /// <summary>
        /// Turns on AllowNew in the configuration passed in and returns that same object.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.AllowNew = true;
            return config;
        }
    }
}
