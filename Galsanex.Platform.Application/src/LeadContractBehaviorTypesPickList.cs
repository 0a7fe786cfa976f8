/*
 * Offers contract line behavior types as fixed items whose label and value are the same constant
 * string.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadContractBehaviorTypesPickList : PickList
    {
        public const string Charge = "Charge";
        public const string Discount = "Discount";
        public const string Deposit = "Deposit";
        public const string Adjustment = "Adjustment";

        public override List<PickListItem> GetItems(object key)
        {
            // Only Charge, Discount and Deposit are listed, in that order.
            return new List<PickListItem>
            {
                new PickListItem(Charge, Charge),
                new PickListItem(Discount, Discount),
                new PickListItem(Deposit, Deposit),
            };
        }
    }
}
