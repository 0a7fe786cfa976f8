/*
 * Defines the contract deposit line item type by overriding the base type's fixed values: title,
 * abbreviation, code, behavior type "Deposit", order and contract subtype "Deposit".
 */
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Line item type for the contract package deposit not included in tuition
    /// </summary>
    public class ContractDepositLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Contract Deposit"; }
        }

        public override string Abbreviation
        {
            get { return "Dep"; }
        }

        public override string Code
        {
            get { return "tuition.contract.deposit"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Deposit"; }
        }

        /// <summary>
        /// This is not an override. Each read creates a new tuition line item type and returns that
        /// type's code.
        /// </summary>
        public string GetValueFromPercentage
        {
            get { return new TuitionLeadContractLineItemType().Code; }
        }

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
