/*
 * Lists the street addresses linked to the person whose ID comes in the PersonID key, showing each
 * address's string form with its AddressID as value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a list of street addresses linked to a person.
  /// </summary>
  public class PersonAddressPickList:PickList
  {
    // keys
    //  - PersonID - optional
    public override List<PickListItem> GetItems(object key)
    {
      List<PickListItem> items = new List<PickListItem>();
      // A key that is not a ParameterDictionary becomes an empty one, so a missing or malformed
      // key simply yields an empty list.
      ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

      if ((parms != null) && (parms.ContainsKey("PersonID")))
      {
        var personid = parms.GetValueOr<System.Guid?>("PersonID");
        if (personid != null)
        {
          var addresses = AddressJoin.App.GetByParentID(personid.Value);
          if (addresses != null)
          {
            foreach (var address in addresses.PagedData)
            {
              items.Add(new PickListItem(address.ToString(), address.AddressID.ToString()));
            }
          }
        }
      }

      return items;
    }

  }
}
