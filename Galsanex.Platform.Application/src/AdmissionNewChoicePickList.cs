/*
 * Offers a fixed two-choice pick list, admit now or defer admission, where each item's display
 * text and value are the same string.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
  public class AdmissionNewChoicePickList: PickList
  {
    public const string Now = "Admit Now";
    public const string Deferred = "Defer Admission";
    public override List<PickListItem> GetItems(object key)
    {

      return new List<PickListItem>()
      {
        new PickListItem(Now, Now),
        new PickListItem(Deferred, Deferred),
      };
    }
  }
}
