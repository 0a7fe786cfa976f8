/*
 * Builds the invoice payment type choices. Credit Card and eCheck appear only when the
 * Authorize.Net configuration allows them, Check, Cash, Adjustment and Other always follow, and
 * Saved Payment Method is added last only when Authorize.Net is configured. The public constants
 * hold the value strings that other code compares against.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.AuthNet.Lib;

namespace Galsanex.Platform.Application
{
    public class InvoicePaymentTypePickList : PickList
    {
        public const string CREDITCARD = "Credit Card";
        public const string ECHECK = "eCheck";
        public const string CHECK = "Check";
        public const string OTHER = "Other";
        public const string CASH = "Cash";
        public const string ADJUSTMENT = "Adjustment";
        public const string SAVED_METHOD = "Saved Payment Method";
        public const string AVAILABLE_CREDIT = "Available Credit";

        public override List<PickListItem> GetItems(object key)
        {
            var parameters = key as ParameterDictionary;

            var list = new List<PickListItem>();
            if (AuthNetConfig.AllowCreditCards)
            {
                list.Add(new PickListItem(CREDITCARD, CREDITCARD));
            }
            if (AuthNetConfig.AllowEChecks)
            {
                // The label differs from its value: users see the ACH wording, while the value
                // stays the ECHECK constant.
                list.Add(new PickListItem("eCheck (ACH)", ECHECK));
            }
            list.Add(new PickListItem(CHECK, CHECK));
            list.Add(new PickListItem(CASH, CASH));
            list.Add(new PickListItem(ADJUSTMENT, ADJUSTMENT));
            list.Add(new PickListItem(OTHER, OTHER));
            if (AuthNetConfig.HasAuthorizeNET)
            {
                list.Add(new PickListItem(SAVED_METHOD, SAVED_METHOD));
            }

            return list;
        }
    }
}
