/*
 * Offers seven categories of gifts and pledges for ranking top donors, each stored as its public
 * constant rather than its label.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TopDonorDonationTypesPickList : PickList
    {
        public const string RecurGift = "RecurGift";
        public const string OnetimeGift = "OnetimeGift";
        public const string CompletedPledges = "CompletedPledges";
        public const string OpenPledges = "OpenPledges";
        public const string AllPledges = "AllPledges";
        public const string AllPaid = "AllPaid";
        public const string AmountDonated = "AmountDonated";
        public override List<PickListItem> GetItems(object key)
        {
            // The combined totals come first: AmountDonated covers all gifts and all pledges, and
            // AllPaid covers all gifts and completed pledges. They are followed by AllPledges and
            // then the single categories. This order differs from the order in which the constants
            // are declared, and the stored values do not match the labels, so reading a saved
            // choice requires the constant, not the text.
            return new List<PickListItem>()
            {
                new PickListItem("All Gifts + All Pledges", AmountDonated),
                new PickListItem("All Gifts + Completed Pledges", AllPaid),
                new PickListItem("All Pledges", AllPledges),
                new PickListItem("Recur Gifts", RecurGift),
                new PickListItem("One-time Gifts", OnetimeGift), 
                new PickListItem("Completed Pledges", CompletedPledges), 
                new PickListItem("Open Pledges", OpenPledges)
            };
        }
    }
}
