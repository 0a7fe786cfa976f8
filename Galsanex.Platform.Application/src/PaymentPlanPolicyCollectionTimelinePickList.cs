/*
 * Offers the collection timelines Immediate, Daily, Weekly, Monthly, Quarterly and None, in that
 * order. Each is used as both text and value, and the key is ignored.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaymentPlanPolicyCollectionTimelinePickList : PickList
    {
        public const string IMMEDIATE = "Immediate";
        public const string DAILY = "Daily";
        public const string WEEKLY = "Weekly";
        public const string MONTHLY = "Monthly";
        public const string QUARTERLY = "Quarterly";
        /// <summary>
        /// The same string "None" is also a value in other pick lists here. So the value "None"
        /// alone does not tell which setting it came from.
        /// </summary>
        public const string NONE = "None";

        public override List<PickListItem> GetItems(object key)
        {
            var values = new List<PickListItem>
            {
                new PickListItem(IMMEDIATE, IMMEDIATE),
                new PickListItem(DAILY, DAILY),
                new PickListItem(WEEKLY, WEEKLY),
                new PickListItem(MONTHLY, MONTHLY),
                new PickListItem(QUARTERLY, QUARTERLY),
                new PickListItem(NONE, NONE),
            };
            return values;
        }
    }
}
