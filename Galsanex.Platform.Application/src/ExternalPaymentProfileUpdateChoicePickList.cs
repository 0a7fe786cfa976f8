/*
 * Offers two update choices, None and Current Card. Each item's label and stored value are the
 * same constant string, and the key is ignored.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    public class ExternalPaymentProfileUpdateChoicePickList : PickList {

        public const string None = "None";
        public const string CurrentCard = "Current Card";


        public override List<PickListItem> GetItems(object key) {
            List<PickListItem> items = new List<PickListItem>() {
                new PickListItem(None, None),
                new PickListItem(CurrentCard, CurrentCard)
            };

            return items;
        }
    }
}
