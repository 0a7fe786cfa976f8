/*
 * Fixed lead-contract line-item type for a scholarship discount: "Discount" behaviour, code
 * "tuition.discount.scholarship", in the "Main" subtype. Every member returns a constant.
 */
namespace Galsanex.Platform.Application
{
    public class ScholarshipDiscountLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Scholarship Discount"; }
        }
        public override string Abbreviation
        {
            get { return "SC Discount"; }
        }
        public override string Code
        {
            get { return "tuition.discount.scholarship"; }
        }
        public override string AppliesToBehaviorType
        {
            get { return "Discount"; }
        }
        public override string LeadContractSubType
        {
            get { return "Main"; }
        }

        /// <summary>
        /// 26 is the lowest order among the line-item types here, below the payment schedule fee at
        /// 42.
        /// </summary>
        public override int Order
        {
            get
            {
                return 26;
            }
        }


    }
}
