/*
 * Builds one tax receipt per donor profile from the gifts of an optional campaign. Run loads the
 * gifts and narrows them to one profile when asked. It then groups them by profile and keeps, for
 * each profile, the applied payments dated in the range, the in-kind gifts and the gifts with
 * value received, and takes the value received off the payment total to get the deductible amount.
 * GetDonorProfileIDsForZipping runs the same Run, so the zip list and the receipts always cover
 * the same profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile
{
    /// <summary>The filters of the tax receipt: the donation date range, campaign and donor profile.</summary>
    public class TaxReceiptReportParameters
    {
        public DateTime? DonatedOnBeginDate { get; set; }
        public DateTime? DonatedOnEndDate { get; set; }
        /// <summary>
        /// CampaignID is the only filter handed to Gift.Load; the donor profile and the date bounds
        /// are applied afterwards, in memory.
        /// </summary>
        public Guid? CampaignID { get; set; }
        public Guid? DonorProfileID { get; set; }
        public Guid? GatherTermID { get; set; }
        /// <summary>
        /// When false the in-kind list stays empty, so only payments in range can earn a profile a
        /// receipt.
        /// </summary>
        public bool IncludeInKindGifts { get; set; }
    }

    /// <summary>One donor profile's tax receipt: its payments, in-kind gifts and value received.</summary>
    public class DonationTaxReceiptByDonorProfile
    {
        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorProfileGreeting { get; set; }
        public string FormatedAddress { get; set; }
        /// <summary>
        /// Sum of the applied payment amounts dated in range, not of the donations' own amounts.
        /// </summary>
        public decimal DonationTotal { get; set; }
        public decimal ValueReceivedTotal { get; set; }
        public decimal TaxDeductibleAmountTotal { get; set; }
        /// <summary>
        /// One entry per applied payment, so a donation paid in two instalments within the range
        /// shows up twice.
        /// </summary>
        public List<DonationAndPayment> DonationWithPayment { get; set; }
        public List<DonationDetails> InKindDonations { get; set; }
        public List<DonationDetails> DonationsWithValueReceived { get; set; }

        public class DonationAndPayment
        {
            public ReceiptDonation Donation { get; set; }
            public AppliedPayment Payment { get; set; }
        }

        public class ReceiptDonation
        {
            public Guid DonationID { get; set; }
            public string Type { get; set; }
            /// <summary>
            /// Null when no loaded campaign has the donation's campaign ID.
            /// </summary>
            public string MaybeCampaignTitle { get; set; }
        }

        public class DonationDetails
        {
            public Guid DonationID { get; set; }
            public string DonationType { get; set; }
            /// <summary>
            /// Kept as text; Run parses it with ToDateTimeNullable to test it against the date
            /// range.
            /// </summary>
            public string DonatedOn { get; set; }
            public string InKindDescription { get; set; }
            public decimal? InKindPerceivedValue { get; set; }
            public decimal? InKindFairMarketValue { get; set; }
            public decimal? ValueReceived { get; set; }
            public string ValueReceivedDescription { get; set; }
            public DateTime? ValueReceivedDate { get; set; }
        }
    }

    public static class DonationTaxReceiptByDonorProfileReport
    {
        /// <summary>
        /// One receipt per donor profile with donations in the filters: the payments made in the
        /// date range, the in-kind gifts and the value received (which is not tax deductible).
        /// </summary>
        public static List<DonationTaxReceiptByDonorProfile> Run(TaxReceiptReportParameters Parameters)
        {
            // No dates go to Gift.Load because the range is tested later on each payment's own
            // date, so a donation made before the range whose payment falls inside it still
            // counts.
            var gifts = Gift.Load(null, null, null, Parameters.CampaignID, null, null, null);
            if (Parameters.DonorProfileID.HasValue) gifts = gifts.Where(x => x.Donation.DonorProfileID == Parameters.DonorProfileID.Value).ToList();
            // A bound equal to DateTime.MinValue counts as no bound, the same as null.
            var begin = Parameters.DonatedOnBeginDate == DateTime.MinValue ? null : Parameters.DonatedOnBeginDate;
            var end = Parameters.DonatedOnEndDate == DateTime.MinValue ? null : Parameters.DonatedOnEndDate;
            // Both bounds are inclusive. A date text that yields no value passes only when neither
            // bound is set. With an end bound that has no time part, a payment later on that same
            // day falls outside.
            Func<string, bool> inRange = d =>
            {
                var on = d.ToDateTimeNullable();
                return (!begin.HasValue || (on.HasValue && on.Value >= begin.Value)) && (!end.HasValue || (on.HasValue && on.Value <= end.Value));
            };
            // Campaigns are loaded once, before the loop, and searched in memory for each
            // payment's title.
            var campaigns = Galsanex.Platform.Application.DonationCampaign.App.Search().PagedData.Cast<Galsanex.Platform.Application.DonationCampaign>().ToList();
            var result = new List<DonationTaxReceiptByDonorProfile>();
            foreach (var g in gifts.GroupBy(x => x.Donation.DonorProfileID))
            {
                // The name, greeting and address copied into the receipt are read from what
                // FillProfile returns for a bare profile ID.
                var profile = Gift.FillProfile(new DonorProfileDetails { DonorProfileID = g.Key });
                var payments = g.SelectMany(x => x.Counted.AppliedPayments.Where(p => inRange(p.Date)).Select(p => new DonationTaxReceiptByDonorProfile.DonationAndPayment
                {
                    Donation = new DonationTaxReceiptByDonorProfile.ReceiptDonation
                    {
                        DonationID = x.Donation.DonationID,
                        Type = x.Donation.DonationType,
                        MaybeCampaignTitle = campaigns.Where(c => c.DonationCampaignID == x.Donation.DonationCampaignID).Select(c => c.Title).FirstOrDefault()
                    },
                    Payment = p
                })).ToList();
                // In-kind and value-received gifts are tested on the donation date, not on payment
                // dates.
                var inKind = Parameters.IncludeInKindGifts ? g.Where(x => x.Donation.InKind && inRange(x.Donation.DonatedOn)).Select(x => Details(x)).ToList() : new List<DonationTaxReceiptByDonorProfile.DonationDetails>();
                // Collected whether or not in-kind gifts are included. A donation that is both
                // in-kind and has value received appears in both lists.
                var valueReceived = g.Where(x => x.Donation.ValueReceived.HasValue && inRange(x.Donation.DonatedOn)).Select(x => Details(x)).ToList();
                // A profile with no payments and no in-kind gifts in range is skipped even when it
                // has value received in range, so value received alone never produces a receipt.
                if (payments.Count == 0 && inKind.Count == 0) continue;
                var total = payments.Sum(x => x.Payment.Amount);
                var received = valueReceived.Sum(x => x.ValueReceived ?? 0);
                // Worked example: payments of 100 and 50 in range plus one gift with 30 received
                // give DonationTotal 150, ValueReceivedTotal 30 and TaxDeductibleAmountTotal 120.
                // In-kind values enter none of the totals.
                result.Add(new DonationTaxReceiptByDonorProfile
                {
                    DonorProfileID = g.Key,
                    DonorProfileGivingName = profile.DonorProfileGivingName,
                    DonorProfileGreeting = profile.DonorProfileGreeting,
                    FormatedAddress = profile.DonorProfileAddress == null ? null : profile.DonorProfileAddress.ToSingleLine(),
                    DonationWithPayment = payments,
                    InKindDonations = inKind,
                    DonationsWithValueReceived = valueReceived,
                    DonationTotal = total,
                    ValueReceivedTotal = received,
                    TaxDeductibleAmountTotal = total - received
                });
            }
            // Ordered by giving name with the default string comparer, so a null name sorts first.
            return result.OrderBy(x => x.DonorProfileGivingName).ToList();
        }

        /// <summary>Each donor profile that gets a receipt, with the name its file is given in the zip.</summary>
        public static List<Tuple<Guid, string>> GetDonorProfileIDsForZipping(Galsanex.Common.Lib.ParameterDictionary Parameters)
        {
            // ApplyDictionary fills the fields from the dictionary, and then the full report runs,
            // so the zip names match the receipts one to one and in the same name order.
            var p = new TaxReceiptReportParameters();
            p.ApplyDictionary(Parameters);
            return Run(p).Select(x => new Tuple<Guid, string>(x.DonorProfileID, x.DonorProfileGivingName)).ToList();
        }

        /// <summary>
        /// Flattens a gift's donation into a row; Run uses it for both the in-kind list and the
        /// value-received list.
        /// </summary>
        private static DonationTaxReceiptByDonorProfile.DonationDetails Details(Gift x)
        {
            var d = x.Donation;
            return new DonationTaxReceiptByDonorProfile.DonationDetails
            {
                DonationID = d.DonationID,
                DonationType = d.DonationType,
                DonatedOn = d.DonatedOn,
                InKindDescription = d.InKindDescription,
                InKindPerceivedValue = d.InKindPerceivedValue,
                InKindFairMarketValue = d.InKindFairMarketValue,
                ValueReceived = d.ValueReceived,
                ValueReceivedDescription = d.ValueReceivedDescription,
                ValueReceivedDate = d.ValueReceivedDate
            };
        }
    }
}
