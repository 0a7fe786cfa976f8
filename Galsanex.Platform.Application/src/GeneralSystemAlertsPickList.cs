using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Linq;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Provides a list of system alerts which can be sent to any parent.
  /// </summary>
  public class GeneralSystemAlertsPickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();

      List<SystemAlertBase> models = SystemAlertBase.GetSystemAlerts();
      // Only alerts flagged IsGeneralAlert, which may go to any parent, are offered. They are
      // ordered by title and use SystemAlertID as the value.
      foreach (var model in models.Where(x => x.IsGeneralAlert).OrderBy(x => x.Title))
        items.Add(new PickListItem(model.Title, model.SystemAlertID.ToString()));

      return items;
    }
  }
}
