/*
 * Defines the split-contract adjustment line item type through fixed override values. Its behavior
 * type is "Adjustment", not charge, deposit or discount, and its contract subtype comes from the
 * base type.
 */
namespace Galsanex.Platform.Application
{
    public class SplitContractAdjustmentLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Split Contract Adjustment"; }
        }

        public override string Abbreviation
        {
            get { return "Split Adjust"; }
        }

        public override string Code
        {
            get { return "tuition.adjustment.split"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Adjustment"; }
        }

        /// <summary>
        /// Order 10 is the lowest order value among these line item types.
        /// </summary>
        public override int Order
        {
            get { return 10; }
        }
    }
}
