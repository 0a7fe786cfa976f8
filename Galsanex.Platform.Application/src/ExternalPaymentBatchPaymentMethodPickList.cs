/*
 * Supplies the two payment method choices as items with readable labels, storing the constant
 * codes creditCard and eCheck as values. The key is not read.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    public class ExternalPaymentBatchPaymentMethodPickList : PickList {

        public const string CreditCard = "creditCard";
        public const string eCheck = "eCheck";

        public override List<PickListItem> GetItems(object key) {
            List<PickListItem> items = new List<PickListItem>();

            items.Add(new PickListItem("Credit Card", CreditCard));
            items.Add(new PickListItem("eCheck/ACH", eCheck));

            return items;
        }
    }
}
