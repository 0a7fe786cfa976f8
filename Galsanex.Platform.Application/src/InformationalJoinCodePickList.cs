/*
 * Supplies a fixed picklist of six informational join codes, each exposed as a public constant so
 * other code can compare stored values against the same strings.
 */
namespace Galsanex.Platform.Application
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Lib.Validation;

    public class InformationalJoinCodePickList : PickList
    {
        public const string INVOICE_FOR = "Invoice For";
        public const string INVOICE_BY = "Invoice By";        
        public const string DEPOSIT_FOR = "Deposit For";
        public const string INSURANCE_FOR = "Insurance For";
        public const string PAYMENT_SCHEDULE_FEE_FOR = "Payment Schedule Fee For";
        public const string PROCESSING_FEE_FOR = "Processing Fee For";
       

        /// <summary>
        /// Builds a new list on every call and ignores key. Each item passes the same constant for
        /// both constructor arguments, so the stored value and the shown text are identical, and
        /// the items keep the order in which they are declared.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(new PickListItem[] {
                new PickListItem(INVOICE_FOR, INVOICE_FOR),
                new PickListItem(INVOICE_BY, INVOICE_BY),                
                new PickListItem(DEPOSIT_FOR, DEPOSIT_FOR),
                new PickListItem(INSURANCE_FOR, INSURANCE_FOR),
                new PickListItem(PAYMENT_SCHEDULE_FEE_FOR, PAYMENT_SCHEDULE_FEE_FOR),
                new PickListItem(PROCESSING_FEE_FOR, PROCESSING_FEE_FOR)
            });


        }
    }
}
