/*
 * Fixed lead-contract line-item type for a payment schedule fee: a charge with code
 * "tuition.payment.schedule.fee". Every member returns a constant.
 */
namespace Galsanex.Platform.Application
{
    public class PaymentScheduleFee : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Payment Schedule Fee"; }
        }
        public override string Abbreviation
        {
            get { return "PS Fee"; }
        }
        public override string Code
        {
            get { return "tuition.payment.schedule.fee"; }
        }
        public override string AppliesToBehaviorType
        {
            get { return "Charge"; }
        }
        /// <summary>
        /// The "PaymentSchedule" subtype is what LeadContractInvoiceConfig.Include drops when
        /// PaymentScheduleSeparate is set.
        /// </summary>
        public override string LeadContractSubType
        {
            get { return "PaymentSchedule"; }
        }

        public override int Order
        {
            get
            {
                return 42;
            }
        }
    }
}
