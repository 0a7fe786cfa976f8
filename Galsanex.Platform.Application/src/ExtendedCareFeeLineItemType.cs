/*
 * Declares a fixed line-item type for lead contracts: a charge with code "extendedcare.fee" in the
 * "Main" subtype, so LeadContractInvoiceConfig.Include never filters it out. Every member returns
 * a constant.
 */
namespace Galsanex.Platform.Application
{
    public class ExtendedCareFeeLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Extended Care Fee"; }
        }
        public override string Abbreviation
        {
            get { return "EC Fee"; }
        }
        public override string Code
        {
            get { return "extendedcare.fee"; }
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
        /// Order 46 places it just after the fee due with the first payment (45) and well before
        /// the late fee (80).
        /// </summary>
        public override int Order
        {
            get
            {
                return 46;
            }
        }
    }
}
