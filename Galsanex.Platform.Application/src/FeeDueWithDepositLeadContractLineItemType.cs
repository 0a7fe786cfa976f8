/*
 * Defines a fee line item with behavior type "Charge" as fixed override values. It shares the
 * "Deposit" contract subtype and order value 41 with the contract deposit type.
 */
namespace Galsanex.Platform.Application
{
    public class FeeDueWithDepositLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Fee Due with Contract"; }
        }

        public override string Abbreviation
        {
            get { return "Fee"; }
        }

        public override string Code
        {
            get { return "tuition.fee.with.contract"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Charge"; }
        }

        /// <summary>
        /// The contract deposit type also uses 41, so the order value alone cannot tell these two
        /// types apart.
        /// </summary>
        public override int Order
        {
            get { return 41; }
        }

        public override string LeadContractSubType
        {
            get { return "Deposit"; }
        }
    }
}
