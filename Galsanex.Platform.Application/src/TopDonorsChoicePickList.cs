/*
 * Offers seven measures by which donors can be ranked as top donors, such as total amount donated,
 * number of donations or average donation. Each entry's stored value is the matching public
 * constant, whose name is the label with the spaces removed.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TopDonorsChoicePickList : PickList
    {
        public const string TopAmountDonated = "TopAmountDonated";
        public const string TopNumberOfDonations = "TopNumberOfDonations";
        public const string TopAverageDonation = "TopAverageDonation";
        public const string TopAmountPaid = "TopAmountPaid";
        public const string TopAmountPledged = "TopAmountPledged";
        public const string TopAmountMatched = "TopAmountMatched";
        public const string TopResponsibleAmount = "TopResponsibleAmount";
        public override List<PickListItem> GetItems(object key)
        {
            // The entries appear in the same order as the constants are declared. A new measure
            // needs both a constant and an entry here, because callers compare the saved value
            // against the constants and a value with no constant will match none of them.
            return new List<PickListItem>()
            {
                new PickListItem("Top Amount Donated", TopAmountDonated),
                new PickListItem("Top Number Of Donations", TopNumberOfDonations),
                new PickListItem("Top Average Donation", TopAverageDonation),
                new PickListItem("Top Amount Paid", TopAmountPaid),
                new PickListItem("Top Amount Pledged", TopAmountPledged),
                new PickListItem("Top Amount Matched",TopAmountMatched),
                new PickListItem("Top Responsible Amount", TopResponsibleAmount),
            };
        }
    }
}
