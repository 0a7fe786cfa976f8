/*
 * Defines the sibling-discount line item type through fixed override values with behavior type
 * "Discount". The contract subtype comes from the base type.
 */
namespace Galsanex.Platform.Application
{
    public class SiblingDiscountLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Sibling Discount"; }
        }

        public override string Abbreviation
        {
            get { return "Disc (S)"; }
        }

        public override string Code
        {
            get { return "tuition.discount.sibling"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Discount"; }
        }

        /// <summary>
        /// Order 24 falls between the teacher discount (22) and the other discount (25).
        /// </summary>
        public override int Order
        {
            get { return 24; }
        }
    }
}
