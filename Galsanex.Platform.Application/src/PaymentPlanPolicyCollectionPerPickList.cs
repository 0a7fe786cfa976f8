/*
 * Offers the basis a collection fee is charged on: the whole plan, the sum total, or each invoice.
 * It also turns a plan's fee settings into a short summary for display.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class PaymentPlanPolicyCollectionPerPickList : PickList
    {
        public const string PLAN = "Plan";
        public const string SUM_TOTAL = "Sum Total";
        public const string INVOICE = "Invoice";

        public override List<PickListItem> GetItems(object key)
        {
            var values = new List<PickListItem>
            {
                new PickListItem(PLAN, PLAN),
                new PickListItem(SUM_TOTAL, SUM_TOTAL),
                new PickListItem(INVOICE, INVOICE),

            };
            return values;
        }

        /// <summary>
        /// Returns an empty string unless the plan is user-pays and CollectionPer is exactly PLAN.
        /// For example, code "User to JalmeVo" with per "Plan" gives "A one-time fee of … is
        /// required for this plan". The same plan with "Invoice", "Sum Total" or lower-case "plan"
        /// gives "".
        /// </summary>
        public static string Summary(PaymentPlan.Full plan, decimal current_due)
        {
            var output = "";
            // A plan whose collection code is not USER_TO_JALMEVO skips the fee calculation
            // entirely.
            if (PaymentPlanPolicyCollectionCodePickList.IsUserPaysCollectionCode(plan.CollectionCode))
            {
                // The flat fee, the percentage and current_due are passed to both
                // PaymentPlanPolicy.App helpers. The summary text is built from fee_string.
                var fee = PaymentPlanPolicy.App.CalculateFee(plan.CollectionTransactionFlatFee, plan.CollectionTransactionPercentage, current_due);
                var fee_string = PaymentPlanPolicy.App.BuildFeeString(plan.CollectionTransactionFlatFee, plan.CollectionTransactionPercentage, current_due);
                if (plan.CollectionPer == PLAN)
                {
                    output = $"A one-time fee of {fee_string:C} is required for this plan";
                }
                else if (plan.CollectionPer == INVOICE)
                {
                    //NOOP fee is per invoice that is created which is a logic happened at invoice creation time not a view layer logic
                }
                else if (plan.CollectionPer == SUM_TOTAL)
                {
                }
            }
            return output;
        }
    }
}
