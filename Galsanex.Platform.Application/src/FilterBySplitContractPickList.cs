/*
 * Offers a fixed two-item filter on whether a contract is split, with "Has" listed before "Does
 * not".
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class FilterBySplitContractPickList : PickList
    {
        /// <summary>
        /// These hold "Single" and "Split", the same strings as LeadContractSingleOrSplitPickList.
        /// </summary>
        public const string DoesNot = "Single";
        public const string HasSplit = "Split";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Has Split Contract", HasSplit),
                new PickListItem("Does not have Split Contract", DoesNot)
            };
        }
    }
}
