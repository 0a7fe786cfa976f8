/*
 * Returns a fixed list of three signup statuses, Open, Expired and Completed. Each item uses its
 * constant as both label and value, so callers can compare a selection directly to the constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class PersonHasSignupChoicesPickList : PickList {
    public const string Open = "Open";
    public const string Expired = "Expired";
    public const string Completed = "Completed";

    public override List<PickListItem> GetItems(object key) {
      return new List<PickListItem>() {
        new PickListItem(Open, Open),
        new PickListItem(Expired, Expired),
        new PickListItem(Completed, Completed)
      };
    }
  }
}
