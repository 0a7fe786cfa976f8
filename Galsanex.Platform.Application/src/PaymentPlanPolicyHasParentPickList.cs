/*
 * Offers a Yes or No filter on whether a payment plan policy has a parent.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaymentPlanPolicyHasParentPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Only "Yes" carries a value, "true". "No" is built from text alone.
            var result = new List<PickListItem>
            {
                new PickListItem("Yes", "true"),
                new PickListItem("No")
            };

            return result;
            
        }
    }
}
