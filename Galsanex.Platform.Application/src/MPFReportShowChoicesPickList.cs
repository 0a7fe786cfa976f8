/*
 * Offers three display choices for a report: none, first page only, or every page. The key is
 * ignored.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MPFReportShowChoicesPickList : PickList
    {
        public const string None = "None";
        /// <summary>
        /// The value "HeaderOnly" is shown as "First Page Only", so code reading a selection sees
        /// HeaderOnly, never the label.
        /// </summary>
        public const string HeaderOnly = "HeaderOnly";
        public const string EveryPage = "EveryPage";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem(None, None),
                new PickListItem("First Page Only", HeaderOnly),
                new PickListItem("Every Page", EveryPage),
            };
        }
    }
}
