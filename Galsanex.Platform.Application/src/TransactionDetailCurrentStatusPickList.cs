/*
 * Builds one pick item per distinct current status reported for transaction details. Each status
 * serves as both label and value, in the order the lookup returns them.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class TransactionDetailCurrentStatusPickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var items = new List<PickListItem>();
      var lookup = TransactionDetail.App.UniqueCurrentStatuses();
      foreach (string status in lookup) {
        items.Add(new PickListItem(status, status));
      }
      return items;
    }
  }
}
