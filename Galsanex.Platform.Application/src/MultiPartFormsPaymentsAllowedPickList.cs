/*
 * Builds the payment options a multi-part form may allow, based on the Authorize.Net
 * configuration. Offline Check is always offered. When Authorize.Net is configured, further items
 * are added according to which of the two online methods are enabled: credit card, eCheck, each of
 * these combined with offline check, and the broader AnyOnline and Any choices.
 */
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormsPaymentsAllowedPickList : Galsanex.Common.Admin.Views.PickList
    {
		public const string CreditCard = "Credit Card";
		public const string CreditCardOrOfflineCheck = "Credit Card or Offline Check";
		public const string eCheck = "eCheck";
		public const string eCheckOrOfflineCheck = "eCheck of Offline Check";
		public const string Check = "Check";
		public const string SavedPaymentMethod = "Saved Payment Method";
		public const string AnyOnline = "AnyOnline";
		public const string Any = "Any";


        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            // Ordering with both methods enabled: credit card is inserted at index 0 and eCheck at
            // index 1, giving Credit Card, eCheck, Offline Check, then the two combined options,
            // Online Only and Any.
            List<Common.Admin.Views.PickListItem> items = new List<Common.Admin.Views.PickListItem>()
            {
                new Common.Admin.Views.PickListItem("Offline Check", Check)
            };

            if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET)
            {
                if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowCreditCards)
                {
                    items.InsertAt(0, new Common.Admin.Views.PickListItem(CreditCard, CreditCard));
                    items.Add(new Common.Admin.Views.PickListItem(CreditCardOrOfflineCheck, CreditCardOrOfflineCheck));
                }

                if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowEChecks)
                {
                    // With credit cards disabled, eCheck is inserted at index 1, behind Offline
                    // Check.
                    items.InsertAt(1, new Common.Admin.Views.PickListItem(eCheck, eCheck));
                    items.Add(new Common.Admin.Views.PickListItem("eCheck or Offline Check", eCheckOrOfflineCheck));
                }

                if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowCreditCards && Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowEChecks)
                {
                    items.Add(new Common.Admin.Views.PickListItem("Online Only (Credit Card or eCheck)", AnyOnline));
                }

                if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowCreditCards || Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowEChecks)
                {
                    items.Add(new Common.Admin.Views.PickListItem(Any, Any));
                }
            }

            return items;
        }
    }
}
