/*
 * Supplies a fixed two-item pick list for choosing between automatic and offline pledge payment,
 * each option shown with a short label.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class AutomaticOrManualPledgesPickList : PickList
    {
        /// <summary>
        /// The stored values are these constants, not the shorter labels "Automatic" and "Manual".
        /// </summary>
        public const string Automatic = "Automatic Payments"; 
        public const string Manual = "Offline Payments";

        #region IPickList Members

        public override List<PickListItem> GetItems(object key)
        {
            // A new list is built on each call, so a caller can change the result without
            // affecting later calls; the key is ignored.
            var automatic_or_manual_collection = new List<Galsanex.Common.Admin.Views.PickListItem>() { new Common.Admin.Views.PickListItem("Automatic", Automatic), new Galsanex.Common.Admin.Views.PickListItem("Manual", Manual) };
            return automatic_or_manual_collection; ;
        }

        #endregion
    }
}
