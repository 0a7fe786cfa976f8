/*
 * Supplies the two ways payment info is handled for a changed recurring donation: set it once, or
 * enter it each time a payment is logged.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class DonationRecurChangeManualPaymentPickList : Galsanex.Common.Admin.Views.PickList
    {
        #region IPickList Members
        /// <summary>
        /// These are static fields, not constants, so they can be reassigned at run time, and
        /// GetItems reads their current values on each call.
        /// </summary>
        public static string SetPaymentInfoOnce = "SetPaymentInfoOnce";
        public static string EnterPaymentInfoAtLog = "EntePaymentInfoAtLog";

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            var how_to_pay_collection = new List<Galsanex.Common.Admin.Views.PickListItem>() { new Galsanex.Common.Admin.Views.PickListItem("Set Payment Info Once", SetPaymentInfoOnce), new Galsanex.Common.Admin.Views.PickListItem("Enter Payment Info at Time of Logging", EnterPaymentInfoAtLog) };
            return how_to_pay_collection;
        }

        #endregion
    }
}
