/*
 * Defines the teacher-discount line item type through fixed override values with behavior type
 * "Discount". The contract subtype comes from the base type.
 */
namespace Galsanex.Platform.Application
{
    public class TeacherDiscountLeadContractLineItemType : LeadContractLineItemTypeBase
    {
        public override string Title
        {
            get { return "Teacher Discount"; }
        }

        public override string Abbreviation
        {
            get { return "Disc (T)"; }
        }

        public override string Code
        {
            get { return "tuition.discount.teacher"; }
        }

        public override string AppliesToBehaviorType
        {
            get { return "Discount"; }
        }

        /// <summary>
        /// Order 22 comes right after tuition assistance (21) and before the sibling discount (24).
        /// </summary>
        public override int Order
        {
            get { return 22; }
        }
    }
}
