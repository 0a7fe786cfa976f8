/*
 * Offers the three payment plan types, tuition, extended care and miscellaneous ad hoc, with each
 * phrase serving as both text and value.
 */
using System.Collections.Generic;
using Microsoft;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class PaymentPlanTypePickList : PickList
    {
        public const string TUITION = "Tuition";
        public const string EXTENDED_CARE = "Extended Care";
        /// <summary>
        /// The value includes the parentheses, so a match must use "Miscellaneous (Ad Hoc)"
        /// exactly.
        /// </summary>
        public const string MISCADHOC = "Miscellaneous (Ad Hoc)";

        public override List<PickListItem> GetItems(object key)
        {
            // Items follow declaration order, and the key is ignored.
            var result = new List<PickListItem>()
            {
                new PickListItem(TUITION,TUITION ),
                new PickListItem(EXTENDED_CARE, EXTENDED_CARE),
                new PickListItem(MISCADHOC, MISCADHOC),
            };

            return result;
            
        }
    }
}
