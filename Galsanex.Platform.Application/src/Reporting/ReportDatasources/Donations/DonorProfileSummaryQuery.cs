/*
 * Builds a one-row giving summary for a single donor profile. Run loads the profile and its
 * donations, finds the current fiscal-year start from a client setting, then sums gift amounts,
 * pledge amounts and pledge payments over three date windows. Payments are turned into
 * whole-number paid percentages with display strings. A missing profile yields an empty list
 * rather than an error.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    using Galsanex.Common.Lib.Validation;
    using System;
	using Galsanex.Common.Lib;

    /// <summary>
    /// Run returns a list to fit the report datasource base, but it holds at most one row.
    /// </summary>
    public class DonorProfileSummaryQuery : GalsanexReportDatasourceBase<DonorProfileSummaryQuery.Parameters, DonationSummary>
    {
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;
            // A default Guid means no donor profile was chosen. This is the only check, so any
            // other ID passes validation.
            if (Parameters.DonorProfileID == Guid.Empty) Results.AddResult(nameof(Parameters.DonorProfileID), "DonorProfileID is required but was empty.");
            return Results;
        }

        /// <summary>
        /// The donor profile's summary row: its giving name, its donations and its giving summary
        /// (gifts, pledges and what was paid on them, by DonatedOn, this fiscal year, last year and
        /// the three before, as the profile's Donated columns count the years).
        /// </summary>
        public override System.Collections.Generic.List<DonationSummary> Run(Parameters Parameters)
        {
            // When GetFull returns null, the block below is skipped and an empty list comes back.
            var profile = DonorProfile.App.GetFull(Parameters.DonorProfileID);
            var rows = new System.Collections.Generic.List<DonationSummary>();
            if (profile != null)
            {
                var row = new DonationSummary();
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(row, profile);
                // ToList reads the donations once, and the sum helper below walks this list eleven
                // times, so it must be filled before sum is first called.
                row.ActualDonations = System.Linq.Enumerable.ToList(Donation.App.GetByDonorProfileID(profile.DonorProfileID));

                string startstring = Galsanex.Platform.Application.ClientSettings.FiscalYearStart.GetValue();
                // With no setting, today's month and day become the fiscal-year start, so the year
                // begins today. A string that Convert.ToDateTime cannot parse throws here.
                var tempDate = String.IsNullOrEmpty(startstring) ? DateTime.Now : Convert.ToDateTime(startstring);
                var start = new DateTime(DateTime.Now.Year, tempDate.Month, tempDate.Day);
                // Example: with a July 1 setting and a date in March, this year's July 1 lies
                // ahead, so start moves back to July 1 of the previous year.
                if (start > DateTime.Now) start = start.AddYears(-1);
                // Any DonationType other than "Gift" counts as a pledge. A donation counts from
                // the day from through the day before to, so adjacent windows don't overlap. The
                // test compares strings, so it holds only when DonatedOn and ToProperString text
                // sort in date order. A window with no matches sums to 0, never null.
                Func<DateTime, DateTime, bool, Func<Donation.Full, decimal>, decimal?> sum = (from, to, gifts, amount) => System.Linq.Enumerable.Sum(row.ActualDonations,
                    d => (d.DonationType == "Gift") == gifts && d.DonatedOn.CompareTo(from.ToProperString()) >= 0 && d.DonatedOn.CompareTo(to.AddDays(-1).ToProperString()) <= 0 ? amount(d) : 0m);
                // The result is null when nothing was pledged, which avoids dividing by zero.
                // Math.Round rounds halves to even, so 250 paid of 400 pledged gives 62.5 and
                // becomes 62.
                Func<decimal?, decimal?, decimal?> percent = (paid, pledged) => pledged > 0 ? Math.Round(paid.Value * 100m / pledged.Value) : (decimal?)null;
                // A null percent stays null, so the display is blank rather than a bare "%".
                Func<decimal?, string> shown = p => p == null ? null : p + "%";
                // With a July 1 start, YTD runs from start to the day before the next July 1, last
                // year covers the twelve months before start, and prior three years covers the
                // three years before that.
                var g = row.GivingSummary = new GivingSummary
                {
                    GiftsYTD = sum(start, start.AddYears(1), true, d => d.Amount),
                    GiftsLastYear = sum(start.AddYears(-1), start, true, d => d.Amount),
                    GiftsPriorThreeYears = sum(start.AddYears(-4), start.AddYears(-1), true, d => d.Amount),
                    PledgesYTD = sum(start, start.AddYears(1), false, d => d.Amount),
                    PledgesLastYear = sum(start.AddYears(-1), start, false, d => d.Amount),
                    PledgesPriorThreeYears = sum(start.AddYears(-4), start.AddYears(-1), false, d => d.Amount),
                    PledgePaymentsYTD = sum(start, start.AddYears(1), false, d => d.AmountPaid ?? 0m),
                    PledgePaymentsLastYear = sum(start.AddYears(-1), start, false, d => d.AmountPaid ?? 0m),
                    PledgePaymentsPriorThreeYears = sum(start.AddYears(-4), start.AddYears(-1), false, d => d.AmountPaid ?? 0m),
                };
                g.PercentPledgePaidYTD = percent(g.PledgePaymentsYTD, g.PledgesYTD);
                g.PercentPledgePaidLastYear = percent(g.PledgePaymentsLastYear, g.PledgesLastYear);
                g.PercentPledgePaidPriorThreeYears = percent(g.PledgePaymentsPriorThreeYears, g.PledgesPriorThreeYears);
                // MinValue to MaxValue spans every date, so this percentage covers all pledges
                // whatever their year.
                g.PercentPledgePaidTotal = percent(sum(DateTime.MinValue, DateTime.MaxValue, false, d => d.AmountPaid ?? 0m), sum(DateTime.MinValue, DateTime.MaxValue, false, d => d.Amount));
                g.PercentPledgePaidYTDDisplay = shown(g.PercentPledgePaidYTD);
                g.PercentPledgePaidLastYearDisplay = shown(g.PercentPledgePaidLastYear);
                g.PercentPledgePaidPriorThreeYearsDisplay = shown(g.PercentPledgePaidPriorThreeYears);
                g.PercentPledgePaidTotalDisplay = shown(g.PercentPledgePaidTotal);
                rows.Add(row);
            }
            return rows;
        }

        public class Parameters
        {
            public Guid DonorProfileID { get; set; }
        }
    }
}
