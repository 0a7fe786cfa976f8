/*
 * Offers a fixed Single or Split choice for a lead contract, with each constant used as both label
 * and value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadContractSingleOrSplitPickList : PickList
    {
        public const string Single = "Single";
        public const string Split = "Split";

        public override List<PickListItem> GetItems(object key)
        {
            // Single is listed first.
            return new List<PickListItem>
            {
                new PickListItem(Single, Single),
                new PickListItem(Split, Split)
            };
        }
    }
}
