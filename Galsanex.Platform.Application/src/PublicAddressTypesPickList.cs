/*
 * Lists the public address types and, when an AddressTypeID is passed, makes sure that type
 * appears even if it is not public, so a current choice stays selectable.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  public class PublicAddressTypesPickList:PickList
  {
    // keys
    //  - AddressTypeID: guid, optional
    public override List<PickListItem> GetItems(object key)
    {
      var parms = key as ParameterDictionary ?? new ParameterDictionary();
      var models = AddressType.App.GetPublic();
      var items = new List<PickListItem>();
      var typeid = parms.GetValueOr<System.Guid?>("AddressTypeID");

      // The "Sorry" placeholder is added only when no type ID was passed; otherwise the list ends
      // up holding at most that one type.
      if ((models == null) || (models.Count == 0))
      {
        // models is empty
        if (typeid == null)
          items.Add(new PickListItem("Sorry, but there are no public address types.", "null"));
      }
      else
      {
        // add the items
        items = models.Select(x => new PickListItem(x.Title, x.AddressTypeID.ToString())).ToList();
      }

      // Values are GUID strings, so the passed ID is compared in string form; a type already
      // listed is not added twice.
      if (typeid != null)
      {
        // make sure existing type is a part of the picklist
        if (items.Where(x => x.Value == typeid.Value.ToString()).Count() == 0)
        {
          // need to add this item manually.
          var addresstype = AddressType.App.Get(typeid.Value);
          if (addresstype != null)
            items.Add(new PickListItem(addresstype.Title, addresstype.AddressTypeID.ToString()));
        }
      }

      return items;
    }
  }
}
