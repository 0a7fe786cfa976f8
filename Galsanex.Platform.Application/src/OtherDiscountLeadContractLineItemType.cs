/*
 * Defines the other-discount line item type as fixed override values with behavior type
 * "Discount". The contract subtype is not overridden, so it comes from the base type.
 */
namespace Galsanex.Platform.Application
{
    public class OtherDiscountLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Other Discount"; }
        }

        public override string Abbreviation
        {
            get { return "Disc (O)"; }
        }

        public override string Code
        {
            get { return "tuition.discount.other"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Discount"; }
        }

        /// <summary>
        /// Order 25 is the highest of the discount types here, after tuition assistance (21),
        /// teacher (22) and sibling (24).
        /// </summary>
        public override int Order
        {
            get { return 25; }
        }
    }
}
