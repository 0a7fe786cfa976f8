/*
 * Offers a fixed choice between an existing person and a newly typed-in person, ignoring the key.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class PersonChoicePickList : PickList {
    public const string TypeIn = "New Person";
    public const string Existing = "Existing Person";

    /// <summary>
    /// Each item uses the same constant as text and value, so callers can compare a selection
    /// directly to TypeIn or Existing.
    /// </summary>
    public override List<PickListItem> GetItems(object key) {
      return new List<PickListItem>() {
        new PickListItem(Existing, Existing),
        new PickListItem(TypeIn, TypeIn),
      };
    }
  }
}
