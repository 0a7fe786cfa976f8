using Galsanex.Common.Admin.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Provides a list of output types for system alerts.
  /// </summary>
  public class SystemAlertOutputTypePickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      // The list comes straight from SystemAlertBase, and the key is ignored.
      return SystemAlertBase.GetAlertOutputTypes();
    }
  }
}
