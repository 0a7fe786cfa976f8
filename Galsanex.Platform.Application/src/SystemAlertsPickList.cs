/*
 * Lists every system alert, unfiltered and in the order GetSystemAlerts returns, with title as
 * text and SystemAlertID as value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{

  /// <summary>
  /// Provides a list of all system alerts.
  /// </summary>
  public class SystemAlertsPickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();

      List<SystemAlertBase> models = SystemAlertBase.GetSystemAlerts();
      foreach (var model in models)
        items.Add(new PickListItem(model.Title, model.SystemAlertID.ToString()));

      return items;
    }
  }
}
