/*
 * Lists the names of the SystemMessageTypes enum, using each name as both text and value, in the
 * order Enum.GetNames returns them, which is by underlying value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Get the SystemMessage types
    /// </summary>
    public class SystemMessagesTypesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            var items = Enum.GetNames(typeof(SystemMessage.App.SystemMessageTypes));

            return items.Select(x => new PickListItem(x, x)).ToList();

        }
    }
}
