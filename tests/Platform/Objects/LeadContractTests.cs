/*
 * Builds contract line items in memory and checks them two ways. LeadContractLineItem.App.Validate
 * must pass a complete line and reject a blank title, a missing amount, or a tuition line priced
 * by percentage. LeadContract.App.OrderAndExtractTotalInfo must pick the tuition-section lines out
 * of a mixed list, order them and give each a signed total, returning the subtotal, discounts and
 * total through out parameters. The Line helper fills every field a line needs, so each test
 * changes only what it exercises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Xunit;

namespace Galsanex.Tests.Platform.Objects
{
    /// <summary>A lead's contract as Galsanex.Platform.Application works it out in memory: its line items checked before they
    /// are saved, and its tuition section totalled from them.</summary>
    public class LeadContractTests
    {
        /// <summary>
        /// Each line gets fresh parent and accounting ids and a title equal to its type, so lines
        /// differ only in type, behavior, amounts and the two flags. Optional defaults to false and
        /// optedIn to true.
        /// </summary>
        static LeadContractLineItem.Full Line(string type, string behavior, decimal? dollars, decimal? percent, bool optional = false, bool optedIn = true)
        {
            var line = new LeadContractLineItem.Full(LeadContractLineItem.App.New());
            line.ParentID = Guid.NewGuid();
            line.ParentSystemClassID = 1;
            line.AccountingItemID = Guid.NewGuid();
            line.Title = type;
            line.LineItemType = type;
            line.BehaviorType = behavior;
            line.DollarAmount = dollars;
            line.Percentage = percent;
            line.Optional = optional;
            line.OptedIn = optedIn;
            return line;
        }

        /// <summary>
        /// Joins every exception, warning and fatal message with " | ". A test can then compare a
        /// lone message exactly, or match only the start when more may follow.
        /// </summary>
        static string Messages(Galsanex.Common.Lib.Validation.ValidationResultCollection result)
        {
            return string.Join(" | ", result.ExceptionsWarningsAndFatals.Select(x => x.Message));
        }

        [Fact]
        public void ContractLineItemIsCheckedBeforeItIsSaved()
        {
            var fee = Line("tuition.fee", "Charge", 250m, null);
            Assert.True(LeadContractLineItem.App.Validate(fee, null).WasSuccessful);

            // Only the title changes from the valid line above, so the single message asserted
            // below must come from the blank title.
            fee.Title = "";
            var untitled = LeadContractLineItem.App.Validate(fee, null);
            Assert.False(untitled.WasSuccessful);
            Assert.Equal("Cannot be empty.", untitled.ExceptionsWarningsAndFatals.Single().Message);
        }

        [Fact]
        public void ContractLineItemNeedsAnAmountAndTuitionNeedsDollars()
        {
            var noAmount = LeadContractLineItem.App.Validate(Line("tuition.fee", "Charge", null, null), null);
            Assert.Equal("Please indicate an amount.", Messages(noAmount));

            // A discount may be given as a percentage with no dollar amount, but a tuition line
            // given only a percentage is refused. StartsWith leaves room for further messages
            // after the first.
            Assert.True(LeadContractLineItem.App.Validate(Line("tuition.discount.sibling", "Discount", null, 10m), null).WasSuccessful);
            var tuitionByPercent = LeadContractLineItem.App.Validate(Line("tuition", "Charge", null, 10m), null);
            Assert.StartsWith("Tuition cannot be Percentage based.", Messages(tuitionByPercent));
        }

        [Fact]
        public void TuitionSectionIsTotalledFromItsLineItems()
        {
            var lines = new List<LeadContractLineItem.Full>
            {
                Line("tuition.discount.other", "Discount", 500m, null),
                Line("tuition.fee", "Charge", 300m, null),                                  // not a tuition-section line
                Line("tuition.discount.scholarship", "Discount", 1000m, null, true, false), // optional, not taken
                Line("tuition.discount.sibling", "Discount", null, 10m),
                Line("tuition", "Charge", 10000m, null),
            };
            decimal subtotal, discounts, total;

            // The tuition-section types decide which lines enter the result. The 300 fee is not
            // one of them, so it is neither listed nor counted.
            var section = LeadContract.App.OrderAndExtractTotalInfo(lines, LeadContractLineItemTypeBase.GetTuitionSectionTypes(), out subtotal, out discounts, out total);

            // Tuition comes first, then the discounts in an order unlike the input order.
            Assert.Equal(new[] { "tuition", "tuition.discount.sibling", "tuition.discount.other", "tuition.discount.scholarship" }, section.Select(x => x.LineItemType).ToArray());
            // Worked numbers: the sibling discount is 10% of the 10000 tuition, so -1000, and
            // discounts entered as positive come back negative. The scholarship is listed at -1000
            // but, optional and not opted in, stays out of the sums. Discounts are therefore 1000
            // + 500 = 1500, and the total is 10000 - 1500 = 8500.
            Assert.Equal(new[] { 10000m, -1000m, -500m, -1000m }, section.Select(x => x.Total).ToArray());
            Assert.Equal(10000m, subtotal);
            Assert.Equal(1500m, discounts);
            Assert.Equal(8500m, total);
        }
    }
}
