/*
 * Defines two concrete lead contract line item types, each made of constant property values.
 * Because they derive directly from LeadContractLineItemTypeBase, its reflection-based GetAllTypes
 * picks them up, so they can be looked up by Code.
 */
using System.Web;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Generic Line Item used to create Fees for a given Lead/Enrolled Contract.
    /// </summary>
    public class FeeLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Fee"; }
        }

        public override string Abbreviation
        {
            get
            {
                return "Fee";
            }
        }

        public override string Code
        {
            get
            {
                // GetFeeTypes maps this Code to 1, and LineItemCanDoBehavior looks it up with this
                // value.
                return "tuition.fee";
            }
        }

        public override string AppliesToBehaviorType
        {
            get
            {
                return "Charge";
            }
        }

        public override int Order
        {
            get
            {
                return 40;
            }
        }
    }

    public class TuitionLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Tuition"; }
        }

        public override string Abbreviation
        {
            get
            {
                return "Tuition";
            }
        }

        public override string Code
        {
            get
            {
                // GetTuitionSectionTypes maps this Code to section 1.
                return "tuition";
            }
        }

        public override string AppliesToBehaviorType
        {
            get {
                return "Charge";
            }
        }

        public override int Order
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// Returns the same "Main" value that the base property already gives, so the result
        /// matches the inherited default.
        /// </summary>
        public override string LeadContractSubType
        {
            get
            {
                return "Main";
            }
        }
    }
}
