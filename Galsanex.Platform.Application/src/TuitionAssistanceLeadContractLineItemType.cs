/*
 * Gives the base type fixed title, abbreviation, code, behavior type "Discount" and order values.
 * The contract subtype comes from the base type.
 */
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Supports tuition assistance discounts for contracts
    /// </summary>
    public class TuitionAssistanceLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Tuition Assistance"; }
        }

        public override string Abbreviation
        {
            get { return "T.A."; }
        }

        public override string Code
        {
            get { return "tuition.assistance"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Discount"; }
        }

        /// <summary>
        /// Order 21 is the lowest of the discount types here.
        /// </summary>
        public override int Order
        {
            get { return 21; }
        }
    }
}
