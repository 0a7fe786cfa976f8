/*
 * Fixed lead-contract line-item type for a payment schedule discount: "Discount" behaviour with
 * code "tuition.payment.schedule.discount". Every member returns a constant.
 */
namespace Galsanex.Platform.Application
{
    public class PaymentScheduleDiscount : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Payment Schedule Discount"; }
        }
        public override string Abbreviation
        {
            get { return "PS Discount"; }
        }
        public override string Code
        {
            get { return "tuition.payment.schedule.discount"; }
        }
        public override string AppliesToBehaviorType
        {
            get { return "Discount"; }
        }
        /// <summary>
        /// Unlike the payment schedule fee, it is in the "Main" subtype, so PaymentScheduleSeparate
        /// does not exclude it from an invoice.
        /// </summary>
        public override string LeadContractSubType
        {
            get { return "Main"; }
        }

        public override int Order
        {
            get
            {
                return 43;
            }
        }
    }
}
