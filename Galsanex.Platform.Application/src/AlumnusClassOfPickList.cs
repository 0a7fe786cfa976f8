/*
 * Builds a pick list of the class-of years that alumni already use, newest first, and declares
 * ClassOf as the type it operates on and ClassOfView as its finder type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a pick list of years in which alumni graduated.
  /// </summary>
  public class AlumnusClassOfPickList : PickList
  {
    // keys
    //  - *None*
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      var model = Alumnus.App.GetUsedClassOfs();
      // With no data, a single "None to display" item is returned instead of an empty list.
      if ((model == null) || (model.Count == 0))
        return new List<PickListItem>() { new PickListItem("None to display") };

      // Sorting descending by GraduationDate puts the latest class first; each value is the
      // ClassOfID.
      foreach (var classof in model.OrderByDescending(x => x.GraduationDate))
        items.Add(new PickListItem(classof.Title.ToString(), classof.ClassOfID.ToString()));

      return items;
    }

    public override Type OperatingOnType
    {
      get
      {
        return typeof(ClassOf);
      }
      set
      {
      }
    }

    public override Type FinderType
    {
      get
      {
        return typeof(ClassOfView);
      }
    }
  }
}
