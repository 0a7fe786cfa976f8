/*
 * Fixed lead-contract line-item type for a charge due with the first payment, with code
 * "tuition.fee.with.first.payment" in the "Main" subtype. Every member returns a constant.
 */
namespace Galsanex.Platform.Application
{
    public class FeeDueWithFirstPaymentLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Fee Due with First Payment"; }
        }
        public override string Abbreviation
        {
            get { return "Fee FP"; }
        }
        public override string Code
        {
            get { return "tuition.fee.with.first.payment"; }
        }
        public override string AppliesToBehaviorType
        {
            get { return "Charge"; }
        }
        public override string LeadContractSubType
        {
            get { return "Main"; }
        }

        /// <summary>
        /// Order 45 places it between the payment schedule discount (43) and the extended care fee
        /// (46).
        /// </summary>
        public override int Order
        {
            get
            {
                return 45;
            }
        }
    }
}
