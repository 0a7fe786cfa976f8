using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a list of all public phone number types
  /// </summary>
  public class PublicPhoneNumberTypesPickList:PickList
  {
    // keys
    //  - PhoneNumberTypeID: guid, optional

    public override List<PickListItem> GetItems(object key)
    {
      var parms = key as ParameterDictionary ?? new ParameterDictionary();
      var models = PhoneNumberType.App.GetPublic();
      var items = new List<PickListItem>();
      var typeid = parms?.GetValueOr<System.Guid?>("PhoneNumberTypeID");

      // With no public types and no PhoneNumberTypeID, a placeholder with the literal value "null"
      // is shown. When an id is passed, that type is appended below instead.
      if ((models == null) || (models.Count == 0))
      {
        // models is empty
        if (typeid == null)
          items.Add(new PickListItem("Sorry, but there are no public phone number types.", "null"));
      }
      else
      {
        // add the items
        items = models.Select(x => new PickListItem(x.Title, x.PhoneNumberTypeID.ToString())).ToList();
      }

      // The current type may not be public, so it is appended after the public types to keep the
      // existing selection shown. An unknown id adds nothing.
      if (typeid != null)
      {
        // make sure existing type is a part of the picklist
        if (items.Where(x => x.Value == typeid.Value.ToString()).Count() == 0)
        {
          // need to add this item manually.
          var phonetype = PhoneNumberType.App.Get(typeid.Value);
          if (phonetype != null)
            items.Add(new PickListItem(phonetype.Title, phonetype.PhoneNumberTypeID.ToString()));
        }
      }

      return items;
    }
  }
}
