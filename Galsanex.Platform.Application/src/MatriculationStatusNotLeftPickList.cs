using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a pick list of matriculation statuses that are not 'left' statuses.
  /// </summary>
  public class MatriculationStatusNotLeftPickList : PickList
  {
    // keys
    //  - Generally not used

    public override List<PickListItem> GetItems(object key)
    {
      List<PickListItem> items = new List<PickListItem>();
      PagedResult<MatriculationStatus.Full> myModels = MatriculationStatus.App.Search();
      if ((myModels != null) && (myModels.TotalRecords > 0))
      {
        // This is the complement of MatriculationStatusLeftPickList: a status appears only when it
        // is neither withdrawn nor graduated. Items keep the search's order.
        foreach (var model in myModels.PagedData)
          if ((!model.Withdrawn) && (!model.Graduated)) 
            items.Add(new PickListItem(model.Title, model.MatriculationStatusID.ToString()));
      }

      return items;
    }
  }
}
