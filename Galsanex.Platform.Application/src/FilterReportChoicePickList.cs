/*
 * Offers three report filter choices: none, a custom filter or a system filter. Each stored value
 * is a public constant, and None uses the same string for its label and its value. The list shows
 * Custom Filter before System Filter, which is the reverse of the order in which the constants are
 * declared.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class FilterReportChoicePickList : PickList
    {
        public const string None = "None";
        public const string SystemFilter = "SystemFilter";
        public const string CustomFilter = "CustomFilter";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(None, None), 
                new PickListItem("Custom Filter", CustomFilter),
                new PickListItem("System Filter", SystemFilter),
            };
        }
    }
}
