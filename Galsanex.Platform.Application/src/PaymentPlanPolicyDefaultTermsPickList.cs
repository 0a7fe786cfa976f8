/*
 * Lists the default terms returned by PaymentPlanPolicy.App.GetUniqueDefaultTerms, sorted, with
 * each term as both text and value.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaymentPlanPolicyDefaultTermsPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();
            // A null result becomes an empty list, so the method returns an empty list rather than
            // failing in the loop.
            var payment_plan_policies = PaymentPlanPolicy.App.GetUniqueDefaultTerms() ?? new List<string>();
            // OrderBy uses the default string comparer, which is culture-sensitive.
            foreach (var item in payment_plan_policies.OrderBy(x => x))
            {
                result.Add(new PickListItem(item,item));
            }

            return result;
        }
    }
}
