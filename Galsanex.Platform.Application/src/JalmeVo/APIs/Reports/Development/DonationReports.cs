/*
 * Runs the donation reports that share one filter set. Each report's Run loads gifts through
 * DonationReportParameters.LoadGifts, except the comparison report, which calls Gift.Load itself
 * twice. Each Run then narrows the gifts with its own ID lists and either turns each gift into a
 * donation row with Gift.Fill or groups the gifts into donor rows. ByDonorProfile groups by donor
 * profile, and ByPerson groups by the donation's parent ID and adds each person's lifetime gifts
 * from an unfiltered load. An ID list that is null or empty places no restriction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using JalmeVo.Common.Filtering;

namespace JalmeVo.APIs.Reports.Development
{
    /// <summary>The donation filters the donation reports share.</summary>
    public class DonationReportParameters
    {
        public DateTime? DonatedOnBeginDate { get; set; }
        public DateTime? DonatedOnEndDate { get; set; }
        public Guid? FundID { get; set; }
        public Guid? CampaignID { get; set; }
        public Guid? AppealID { get; set; }
        public string InKindChoice { get; set; }
        public string AnonymousDonationChoice { get; set; }
        public string DonationType { get; set; }
        public string CreditType { get; set; }
        public decimal? MinimumDonationAmount { get; set; }
        public decimal? MaximumDonationAmount { get; set; }
        public Guid SuperTermID { get; set; }
        public bool LoadAdditionalData { get; set; }
        public CustomFilter DonationFilter { get; set; }

        /// <summary>
        /// Passes the date range, fund, campaign, appeal, in-kind and anonymous choices and the
        /// amount bounds to Gift.Load, in that order; every report built on these parameters starts
        /// from this list.
        /// </summary>
        internal List<Gift> LoadGifts()
        {
            return Gift.Load(DonatedOnBeginDate, DonatedOnEndDate, FundID, CampaignID, AppealID, InKindChoice, AnonymousDonationChoice, MinimumDonationAmount, MaximumDonationAmount);
        }

        /// <summary>
        /// Returns one row per donor profile, in the order each profile first appears in Gifts.
        /// Each row's DonationsInDateRange holds the ForCounting form of that profile's gifts, and
        /// FillProfile completes the row.
        /// </summary>
        internal static List<T> ByDonorProfile<T>(List<Gift> Gifts) where T : DonorProfileDetails, new()
        {
            return Gifts.GroupBy(g => g.Donation.DonorProfileID)
                .Select(g => Gift.FillProfile(new T { DonorProfileID = g.Key, DonationsInDateRange = g.Select(x => x.ForCounting()).ToList() })).ToList();
        }

        /// <summary>
        /// Groups by the donation's ParentID, so rows are per person rather than per donor profile.
        /// </summary>
        internal static List<T> ByPerson<T>(List<Gift> Gifts) where T : DonorProfileDetails, new()
        {
            // A single unfiltered load per call. Each person's lifetime list is picked from it,
            // which scans the whole load once per person.
            var lifetime = Gift.Load(null, null, null, null, null, null, null);
            return Gifts.GroupBy(g => g.Donation.ParentID).Select(g =>
            {
                // FillDonor is given the whole filtered list, not just this person's group.
                var row = Gift.FillDonor(new T { DonorID = g.Key, DonationsInDateRange = g.Select(x => x.ForCounting()).ToList() }, Gifts);
                // Set after FillDonor returns, so the row ends up with this lifetime list whatever
                // FillDonor put there.
                row.DonationsLifetime = lifetime.Where(x => x.Donation.ParentID == g.Key).Select(x => x.ForCounting()).ToList();
                return row;
            }).ToList();
        }
    }

    /// <summary>One donor profile with its donations in the date range and lifetime.</summary>
    public class DonationSummaryByDonorProfileReport : DonorProfileDetails
    {
        public class Parameters : DonationReportParameters
        {
            public Guid? DonorProfileID { get; set; }
            public string SortByChoice { get; set; }
            public CustomFilter DonorProfileFilter { get; set; }
            public List<Guid> RunForTheseDonorProfileIDsInstead { get; set; }
        }

        public static List<DonationSummaryByDonorProfileReport> Run(Parameters Parameters)
        {
            var gifts = Parameters.LoadGifts();
            // The single-profile filter and the ID list both apply, so when both are set only
            // gifts that match both remain.
            if (Parameters.DonorProfileID.HasValue) gifts = gifts.Where(x => x.Donation.DonorProfileID == Parameters.DonorProfileID.Value).ToList();
            if (Parameters.RunForTheseDonorProfileIDsInstead != null && Parameters.RunForTheseDonorProfileIDsInstead.Count > 0)
                gifts = gifts.Where(x => Parameters.RunForTheseDonorProfileIDsInstead.Contains(x.Donation.DonorProfileID)).ToList();
            return DonationReportParameters.ByDonorProfile<DonationSummaryByDonorProfileReport>(gifts);
        }
    }

    /// <summary>One donor (hard credit) with their donations in the date range and lifetime.</summary>
    public class DonationSummaryByPersonReport : DonorProfileDetails
    {
        public class Parameters : DonationReportParameters
        {
            public CustomFilter PersonFilter { get; set; }
            public List<Guid> RunForTheseDonorProfileIDsInstead { get; set; }
        }

        public static List<DonationSummaryByPersonReport> Run(Parameters Parameters)
        {
            var gifts = Parameters.LoadGifts();
            // An ID in the list matches a gift through either its donor profile ID or its parent
            // ID, so the list may hold profile IDs, person IDs or a mix of the two.
            if (Parameters.RunForTheseDonorProfileIDsInstead != null && Parameters.RunForTheseDonorProfileIDsInstead.Count > 0)
                gifts = gifts.Where(x => Parameters.RunForTheseDonorProfileIDsInstead.Contains(x.Donation.DonorProfileID) || Parameters.RunForTheseDonorProfileIDsInstead.Contains(x.Donation.ParentID)).ToList();
            return DonationReportParameters.ByPerson<DonationSummaryByPersonReport>(gifts);
        }
    }

    /// <summary>One donation row of the donations-by-donor-profile report.</summary>
    public class DonationsByDonorProfileReport : DonationDetails
    {
        public class Parameters : DonationReportParameters
        {
            public List<Guid> RunForTheseDonationIDsInstead { get; set; }
        }

        public static List<DonationsByDonorProfileReport> Run(Parameters Parameters)
        {
            var gifts = Parameters.LoadGifts();
            // Listed donations are kept only if LoadGifts' filters already let them through; the
            // list cannot bring in others.
            if (Parameters.RunForTheseDonationIDsInstead != null && Parameters.RunForTheseDonationIDsInstead.Count > 0)
                gifts = gifts.Where(x => Parameters.RunForTheseDonationIDsInstead.Contains(x.Donation.DonationID)).ToList();
            // One row per gift, in load order; LoadAdditionalData is handed on to Fill.
            return gifts.Select(g => g.Fill(new DonationsByDonorProfileReport(), Parameters.LoadAdditionalData)).ToList();
        }
    }

    /// <summary>One donation row of the donations-by-person report.</summary>
    public class DonationsByPersonReport : DonationDetails
    {
        public class Parameters : DonationReportParameters
        {
            public Guid? PersonID { get; set; }
            public List<Guid> RunForTheseDonationIDsInstead { get; set; }
        }

        public static List<DonationsByPersonReport> Run(Parameters Parameters)
        {
            var gifts = Parameters.LoadGifts();
            // PersonID is compared with the donation's ParentID, the same key ByPerson groups on.
            if (Parameters.PersonID.HasValue) gifts = gifts.Where(x => x.Donation.ParentID == Parameters.PersonID.Value).ToList();
            if (Parameters.RunForTheseDonationIDsInstead != null && Parameters.RunForTheseDonationIDsInstead.Count > 0)
                gifts = gifts.Where(x => Parameters.RunForTheseDonationIDsInstead.Contains(x.Donation.DonationID)).ToList();
            // Each row is created with CreditType "Hard Credit" before Fill runs on it.
            return gifts.Select(g => g.Fill(new DonationsByPersonReport { CreditType = "Hard Credit" }, Parameters.LoadAdditionalData)).ToList();
        }
    }

    /// <summary>The donor profiles that gave in the filters; the caller ranks them.</summary>
    public class TopDonorsByDonorProfileReport : DonorProfileDetails
    {
        public class Parameters : DonationReportParameters
        {
            public string ShowTopChoice { get; set; }
            public int ShowTopNumber { get; set; }
            public string SortByChoice { get; set; }
            public CustomFilter DonorProfileFilter { get; set; }
        }

        public static List<TopDonorsByDonorProfileReport> Run(Parameters Parameters)
        {
            // Rows come out in the order the profiles first appear; no ranking or cut happens
            // here.
            return DonationReportParameters.ByDonorProfile<TopDonorsByDonorProfileReport>(Parameters.LoadGifts());
        }
    }

    /// <summary>The donors (hard credit) that gave in the filters; the caller ranks them.</summary>
    public class TopDonorsByPersonReport : DonorProfileDetails
    {
        public class Parameters : DonationReportParameters
        {
            public string ShowTopChoice { get; set; }
            public int ShowTopNumber { get; set; }
            public string SortByChoice { get; set; }
            public CustomFilter PersonFilter { get; set; }
        }

        public static List<TopDonorsByPersonReport> Run(Parameters Parameters)
        {
            // Same as the profile version but per person, with lifetime gifts added by ByPerson.
            return DonationReportParameters.ByPerson<TopDonorsByPersonReport>(Parameters.LoadGifts());
        }
    }

    /// <summary>
    /// Donor profiles compared across two sets of filters: with Operator "Not", those that gave in
    /// the first set but not in the opposite one; "And", in both; "Or", in either.
    /// </summary>
    public class DonorProfileAdvancedComparisonReport : DonorProfileDetails
    {
        public class Parameters
        {
            public string DonatedOnBeginDate { get; set; }
            public string DonatedOnEndDate { get; set; }
            public Guid? FundID { get; set; }
            public Guid? CampaignID { get; set; }
            public Guid? AppealID { get; set; }
            public string DonatedOnBeginDateOpposite { get; set; }
            public string DonatedOnEndDateOpposite { get; set; }
            public Guid? FundIDOpposite { get; set; }
            public Guid? CampaignIDOpposite { get; set; }
            public Guid? AppealIDOpposite { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            public string DonationType { get; set; }
            public string Operator { get; set; }
            public bool LoadAdditionalData { get; set; }
            public CustomFilter DonorProfileFilter { get; set; }
            public CustomFilter DonationsFilter { get; set; }
            public List<Guid> RunForTheseDonorProfileIDsInstead { get; set; }
        }

        public static List<DonorProfileAdvancedComparisonReport> Run(Parameters Parameters)
        {
            // The two gift sets share the in-kind and anonymous choices but have their own dates,
            // fund, campaign and appeal. Dates arrive as text and are parsed with
            // ToDateTimeNullable.
            var first = Gift.Load(Parameters.DonatedOnBeginDate.ToDateTimeNullable(), Parameters.DonatedOnEndDate.ToDateTimeNullable(), Parameters.FundID, Parameters.CampaignID, Parameters.AppealID, Parameters.InKindChoice, Parameters.AnonymousDonationChoice);
            var opposite = Gift.Load(Parameters.DonatedOnBeginDateOpposite.ToDateTimeNullable(), Parameters.DonatedOnEndDateOpposite.ToDateTimeNullable(), Parameters.FundIDOpposite, Parameters.CampaignIDOpposite, Parameters.AppealIDOpposite, Parameters.InKindChoice, Parameters.AnonymousDonationChoice);
            // Each set is reduced to distinct donor profile IDs before the set operation.
            var inFirst = first.Select(x => x.Donation.DonorProfileID).Distinct().ToList();
            var inOpposite = opposite.Select(x => x.Donation.DonorProfileID).Distinct().ToList();
            List<Guid> profiles;
            // Worked example: with first {A, B, C} and opposite {B, D}, "And" gives {B}, "Or"
            // gives {A, B, C, D}, and any other value, null included, gives {A, C}.
            if (Parameters.Operator == "And") profiles = inFirst.Intersect(inOpposite).ToList();
            else if (Parameters.Operator == "Or") profiles = inFirst.Union(inOpposite).ToList();
            else profiles = inFirst.Except(inOpposite).ToList();
            // The ID list only narrows the compared set and cannot add profiles to it.
            if (Parameters.RunForTheseDonorProfileIDsInstead != null && Parameters.RunForTheseDonorProfileIDsInstead.Count > 0)
                profiles = profiles.Where(Parameters.RunForTheseDonorProfileIDsInstead.Contains).ToList();
            // DonationsInDateRange comes only from the first set, so under "Or" a profile found
            // only in the opposite set gets an empty list.
            return profiles.Select(id => Gift.FillProfile(new DonorProfileAdvancedComparisonReport
            {
                DonorProfileID = id,
                DonationsInDateRange = first.Where(x => x.Donation.DonorProfileID == id).Select(x => x.ForCounting()).ToList()
            })).ToList();
        }
    }
}
