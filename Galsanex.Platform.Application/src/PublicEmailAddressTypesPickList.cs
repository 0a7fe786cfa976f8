using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a list of all public email address types
  /// </summary>
  public class PublicEmailAddressTypesPickList:PickList
  {
    // keys
    //  - EmailTypeID: guid, optional

    public override List<PickListItem> GetItems(object key)
    {
      var parms = key as ParameterDictionary ?? new ParameterDictionary();
      var models = EmailType.App.GetPublic();
      var items = new List<PickListItem>();
      var typeid = parms.GetValueOr<System.Guid?>("EmailTypeID");

      // With no public types and no EmailTypeID, a placeholder with the literal value "null" is
      // shown. When an id is passed, that type is appended below instead.
      if ((models == null) || (models.Count == 0))
      {
        // models is empty
        if (typeid == null)
          items.Add(new PickListItem("Sorry, but there are no public email address types.", "null"));
      } else
      {
        // add the items
        items = models.Select(x => new PickListItem(x.Title,x.EmailTypeID.ToString())).ToList();
      }

      // The current type may not be public, so it is appended at the end to keep the existing
      // selection shown. An id that matches no type adds nothing.
      if (typeid != null)
      {
        // make sure existing type is a part of the picklist
        if (items.Where(x => x.Value == typeid.Value.ToString()).Count() == 0)
        {
          // need to add this item manually.
          var emailtype = EmailType.App.Get(typeid.Value);
          if (emailtype != null)
            items.Add(new PickListItem(emailtype.Title, emailtype.EmailTypeID.ToString()));
        }
      }

      return items;
    }
  }
}
