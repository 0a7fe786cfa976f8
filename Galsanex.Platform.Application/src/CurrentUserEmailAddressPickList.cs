/*
 * Lists the logged-in person's email addresses, each shown by address with its EmailAddressID as
 * value; with no logged-in person the list is empty.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a list of email addresses associated with the currently logged in user.
  /// </summary>
  public class CurrentUserEmailAddressPickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      var person = Person.App.GetLoggedInPerson();
      if (person != null)
      {
        // The search sorts ascending on Email, so the addresses appear in that order.
        var query = QueryModifier.SingleSort("Email", Common.Lib.Linq.SortDirection.ascending);
        var list = EmailAddress.App.SearchComposites(person.PersonID, query);
        if (list != null)
        {
          foreach (var item in list.PagedData)
          {
              items.Add(new PickListItem(item.Email, item.EmailAddressID.ToString()));
          }
        }
      }
      return items;
    }
  }
}
