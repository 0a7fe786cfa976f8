/*
 * Lists the logged-in person's phone numbers, showing each number with its PhoneNumberID as value;
 * with no logged-in person the list is empty.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a list of phone number associated with the currently logged in user.
  /// </summary>
  public class CurrentPhoneNumberPickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      var person = Person.App.GetLoggedInPerson();
      if (person != null)
      {
        var query = QueryModifier.SingleSort("PhoneNumber", Common.Lib.Linq.SortDirection.ascending);
        // Items come from the result's PagedData in the order the search returns them.
        var list = PhoneNumberJoin.App.SearchComposites(person.PersonID);
        if (list != null)
        {
          foreach (var item in list.PagedData)
          {
              items.Add(new PickListItem(item.Number, item.PhoneNumberID.ToString()));
          }
        }
      }
      return items;
    }
  }
}
