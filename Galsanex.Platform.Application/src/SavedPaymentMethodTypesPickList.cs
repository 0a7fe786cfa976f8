/*
 * Returns a fixed list of saved payment method types and ignores the key.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class SavedPaymentMethodTypesPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var items = new List<PickListItem>();
      items.Add(new PickListItem("Credit Card", "Credit Card"));
      // Shown as "eCheck/ACH" but stored as "eCheck".
      items.Add(new PickListItem("eCheck/ACH", "eCheck"));
      items.Add(new PickListItem("None", "None"));
      return items;
    }
  }
}
