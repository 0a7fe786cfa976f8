/*
 * Lists the matriculation statuses that mark a student as having left, meaning withdrawn or
 * graduated, sorted by title with the status ID as value.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Returns a pick list of 'left entity' matriculation statuses
  /// </summary>
  public class MatriculationStatusLeftPickList : PickList
  {
    // keys
    //  - Generally not used

    public override List<PickListItem> GetItems(object key)
    {
      List<PickListItem> items = new List<PickListItem>();
      List<MatriculationStatus.Full> myModels = MatriculationStatus.App.Search().PagedData;
      if (myModels != null && myModels.Count > 0)
      {
        // A status flagged either Withdrawn or Graduated qualifies; all others are skipped.
        foreach (var model in myModels.OrderBy(x => x.Title))
          if (model.Withdrawn || model.Graduated)
            items.Add(new PickListItem(model.Title, model.MatriculationStatusID.ToString()));
      }

      return items;
    }
  }
}
