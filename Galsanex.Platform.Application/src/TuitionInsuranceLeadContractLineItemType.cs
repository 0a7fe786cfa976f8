/*
 * Defines tuition insurance as a "Charge" line item type with fixed override values. Like the two
 * deposit-subtype types, it sets its own contract subtype.
 */
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Supports tuition insurance charges for contracts
    /// </summary>
    public class TuitionInsuranceLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Tuition Insurance"; }
        }

        public override string Abbreviation
        {
            get { return "Insurance"; }
        }

        public override string Code
        {
            get { return "tuition.insurance"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Charge"; }
        }

        public override int Order
        {
            get { return 30; }
        }

        /// <summary>
        /// Only three types here override the contract subtype. The other two return "Deposit".
        /// </summary>
        public override string LeadContractSubType
        {
            get { return "Insurance"; }
        }
    }
}
