/*
 * Offers a fixed choice of two quick view types. Each constant serves as both label and value, so
 * selections compare directly to the constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class QuickViewTypePickList : PickList {
    public const string QuickView = "Quick View";
    public const string QuickViewPlus = "Quick View Plus";

    public override List<PickListItem> GetItems(object key) {
      var items = new List<PickListItem>();
      items.Add(new PickListItem(QuickView, QuickView));
      items.Add(new PickListItem(QuickViewPlus, QuickViewPlus));
      return items;
    }
  }
}
