/*
 * Offers a fixed choice of whether a contract amount is a dollar amount or a percentage, with the
 * displayed text used as the stored value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadContractDollarOrPercentagePickList : PickList
    {
        public const string DollarAmount = "Dollar Amount";
        public const string Percentage = "Percentage";

        public override List<PickListItem> GetItems(object key)
        {
            // Dollar Amount is listed before Percentage.
            return new List<PickListItem>
            {
                new PickListItem(DollarAmount, DollarAmount),
                new PickListItem(Percentage, Percentage),
            };
        }
    }
}
