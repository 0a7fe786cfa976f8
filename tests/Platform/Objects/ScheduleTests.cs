using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Xunit;

namespace Galsanex.Tests.Platform.Objects
{
    /// <summary>Schedules of payments as Galsanex.Platform.Application works them out in memory: an invoice's schedule copied
    /// onto a new amount, a pledge's dates, and the status of each instalment against what was paid.</summary>
    public class ScheduleTests
    {
        static string Day(int days) { return DateTime.Today.AddDays(days).ToProperString(); }

        static PaymentSchedule.Full Row(string due, decimal amount)
        {
            return new PaymentSchedule.Full(PaymentSchedule.App.New()) { PaymentDueDate = due, AmountDue = amount };
        }

        static Invoice.Full InvoiceWith(params PaymentSchedule.Full[] rows)
        {
            return new Invoice.Full { PaymentSchedules = rows.ToList() };
        }

        [Fact]
        public void InvoiceScheduleIsCopiedOntoANewAmountByWeight()
        {
            var source = InvoiceWith(Row(Day(-10), 500m), Row(Day(60), 600m), Row(Day(30), 200m));
            var newInvoiceID = Guid.NewGuid();

            var rows = PaymentSchedule.App.CalculateNewSchedules(1000m, newInvoiceID, source, Day(0), true, 0m, PaymentScheduleRoundingPickList.NORMAL_ROUNDING, false);

            // The row due before the chosen date is left out; the rest share 1000 as 200 : 600 did.
            Assert.Equal(new[] { Day(30), Day(60) }, rows.Select(x => x.PaymentDueDate).ToArray());
            Assert.Equal(new[] { 250m, 750m }, rows.Select(x => x.AmountDue).ToArray());
            Assert.All(rows, x => Assert.Equal(newInvoiceID, x.InvoiceID));
        }

        [Fact]
        public void RoundingGapOfACopiedScheduleLandsOnTheLatestPayments()
        {
            var source = InvoiceWith(Row(Day(10), 1m), Row(Day(20), 1m), Row(Day(30), 1m));

            // An even split of 100 leaves a cent over: the latest payment takes it.
            var even = PaymentSchedule.App.CalculateNewSchedules(100m, null, source, Day(0), false, 0m, PaymentScheduleRoundingPickList.NORMAL_ROUNDING, false);
            Assert.Equal(new[] { 33.33m, 33.33m, 33.34m }, even.Select(x => x.AmountDue).ToArray());

            // Rounding up to fives gives 35 each, 5 too many: taken off the latest payment.
            var up = PaymentSchedule.App.CalculateNewSchedules(100m, null, source, Day(0), false, 5m, PaymentScheduleRoundingPickList.ROUND_UP, false);
            Assert.Equal(new[] { 35m, 35m, 30m }, up.Select(x => x.AmountDue).ToArray());

            // A credit memo's schedule is the same split, negative.
            var memo = PaymentSchedule.App.CalculateNewSchedules(-100m, null, source, Day(0), false, 0m, PaymentScheduleRoundingPickList.NORMAL_ROUNDING, true);
            Assert.Equal(new[] { -33.33m, -33.33m, -33.34m }, memo.Select(x => x.AmountDue).ToArray());
        }

        [Fact]
        public void PledgeInstalmentsTakeWhatWasPaidInDueDateOrder()
        {
            var rows = new List<PaymentSchedule.Full> { Row(Day(90), 100m), Row(Day(30), 100m), Row(Day(60), 100m) };

            PaymentSchedule.App.ApplyStatusTo(150m, rows);

            var byDate = rows.OrderBy(x => x.PaymentDueDate).ToList();
            Assert.Equal(new[] { "Paid", "Partial", "Unpaid" }, byDate.Select(x => x.Status).ToArray());
            Assert.Equal(new decimal?[] { 100m, 50m, 0m }, byDate.Select(x => x.AmountAppliedTo).ToArray());
        }

        [Fact]
        public void AnInstalmentPastItsDateIsOverdueEvenWhenPartlyPaid()
        {
            var rows = new List<PaymentSchedule.Full> { Row(Day(-60), 100m), Row(Day(-30), 100m), Row(Day(30), 100m) };

            PaymentSchedule.App.ApplyStatusTo(150m, rows);

            Assert.Equal(new[] { "Paid", "Overdue", "Unpaid" }, rows.Select(x => x.Status).ToArray());
            Assert.Equal(50m, rows[1].AmountAppliedTo);
        }

        [Fact]
        public void MonthlyPledgeKeepsItsDayThroughShortMonths()
        {
            var dates = Donation.App.GeneratePledgeOccurrences("MONTH", 1, "YEAR", 1, new DateTime(2025, 1, 31, 15, 0, 0))
                .Select(o => o.BeginDateTime).ToList();

            Assert.Equal(12, dates.Count);
            Assert.Equal(new[] { new DateTime(2025, 1, 31), new DateTime(2025, 2, 28), new DateTime(2025, 3, 31), new DateTime(2025, 4, 30) }, dates.Take(4).ToArray());
            Assert.Equal(new DateTime(2025, 12, 31), dates.Last());
        }

        [Fact]
        public void DaysOfMonthPledgeFallsOnTheChosenDaysWithinItsSpan()
        {
            var dates = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(new List<int> { 15, 31 }, "MONTH", 2, new DateTime(2025, 4, 1))
                .Select(o => o.BeginDateTime).ToArray();

            // The 31st falls back to April's last day; June 1st ends the two months.
            Assert.Equal(new[] { new DateTime(2025, 4, 15), new DateTime(2025, 4, 30), new DateTime(2025, 5, 15), new DateTime(2025, 5, 31) }, dates);
        }
    }
}
