/*
 * Fixed lead-contract line-item type for a late fee: a charge with code "late.fee" in the "Main"
 * subtype. Every member returns a constant.
 */
namespace Galsanex.Platform.Application
{
    public class LateFee : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Late Fee"; }
        }
        public override string Abbreviation
        {
            get { return "LF"; }
        }
        public override string Code
        {
            get { return "late.fee"; }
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
        /// 80 is the largest order among the line-item types here; the next highest is 46.
        /// </summary>
        public override int Order
        {
            get
            {
                return 80;
            }
        }

    }
}
