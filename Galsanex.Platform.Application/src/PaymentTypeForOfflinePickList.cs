/*
 * Returns a fixed list of offline payment types and ignores the key.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class PaymentTypeForOfflinePickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var items = new List<PickListItem>();
      // The label shown differs from the stored value, so code reading the saved choice must
      // compare against "Offline Credit Card".
      items.Add(new PickListItem("Credit Card (Processed outside of JalmeVo)", "Offline Credit Card"));
      items.Add(new PickListItem("Payroll Deduction", "Payroll Deduction"));
      items.Add(new PickListItem("Check", "Check"));
      items.Add(new PickListItem("Cash", "Cash"));
      items.Add(new PickListItem("Other", "Other"));
      return items;
    }
  }
}
