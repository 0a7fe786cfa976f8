/*
 * Returns Yes and No with the lowercase strings "true" and "false" as values, so a selection can
 * be parsed as a boolean.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class YesNoPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Yes", "true"),
                new PickListItem("No", "false")
            };
        }
    }
}
