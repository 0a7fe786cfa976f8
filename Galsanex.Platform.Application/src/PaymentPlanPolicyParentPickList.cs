/*
 * Lists payment plan policies that can be chosen as a parent, leaving out the policy being edited,
 * sorted by title.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Linq;
using Galsanex.Common.Lib.Linq;


namespace Galsanex.Platform.Application
{
    public class PaymentPlanPolicyParentPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var result = new List<PickListItem>();
            var named_args = key as ParameterDictionary;
            var qm = new QueryModifier();
            qm.AddColumnFilter(new ColumnFilter("ParentPaymentPlanPolicyID", "System.Guid", null));

            // Only the PagedData of the search result is used, so the choices are limited to the
            // rows that result holds.
            var policies =PaymentPlanPolicy.App.Search(qm).PagedData;
            var this_item = named_args.GetValueOr<Guid?>("PaymentPlanPolicyID", null);
            // Without a PaymentPlanPolicyID argument nothing is removed. With one, that policy is
            // dropped, so a policy is never offered as its own parent.
            if (this_item != null)
            {
                policies = policies.RemoveBy(x => x.PaymentPlanPolicyID == this_item.Value);
            }

            foreach (var item in policies)
            {
                result.Add(new PickListItem(item.Title, item.PaymentPlanPolicyID.ToString()));
            }

            // The text-only placeholder is added only when no policy remains, so sorting then has
            // one item.
            if (result.Count == 0)
                result.Add(new PickListItem("No Parents Found"));

            // Sorting by Text puts titles in order. For example, "Spring" and "Fall" come back as
            // "Fall", "Spring".
            var display = result.OrderBy(x => x.Text).ToList();
            return display;

        }
    }
}
