/*
 * Offers a fixed yes/no filter on whether a person has a user. The labels come from the constants,
 * but the values are the lowercase strings "true" and "false".
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class PersonHasUserPickList : PickList {
    public const string HasUser = "Has User";
    public const string DoesNotHaveUser = "Does not have User";

    public override List<PickListItem> GetItems(object key) {
      return new List<PickListItem>() {
        new PickListItem(HasUser, "true"),
        new PickListItem(DoesNotHaveUser, "false")
      };
    }
  }
}
