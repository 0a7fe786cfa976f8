/*
 * Builds one report row per donor profile from role-summary donation records, with totals,
 * averages, pledge balances and largest, first and last gifts for both the selected date range and
 * the donor's lifetime. Create walks the input list in order and treats a missing donation list as
 * empty. It works out the figures with LINQ and copies identity, member, note and metadata fields
 * into a new row. When Parameters.LoadAdditionalData is set, it also fills in address, email and
 * phone and passes the row to InfoHelper.ApplyAdditionalInfo. The filter description is built once
 * and shared by every row.
 */
using JalmeVo.Modules.Development.Donations;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using static JalmeVo.APIs.Reports.Development.RolePriorities;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    /// <summary>
    /// Implements IAdditionalProfileMembersInformation so that InfoHelper.ApplyAdditionalInfo can
    /// be called with this type at the end of Create.
    /// </summary>
    public class RoleSummaryByDonorProfiles : IAdditionalProfileMembersInformation
    {
        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }

        /// <summary>
        /// Comma-separated "First Last" names, sorted by last name and then first name; null when
        /// the source Members list is null.
        /// </summary>
        public string MembersInDonorProfile { get; set; }

        public string DonorType { get; set; }

        public string DonorProfileGreeting { get; set; }

        /// <summary>
        /// Single-line form of the address; set only when LoadAdditionalData is on and AddressLine1
        /// is non-empty, otherwise left null like the other address parts.
        /// </summary>
        public string DonorProfileDefaultAddress { get; set; }

        public string DonorProfileDefaultAddressLine1 { get; set; }

        public string DonorProfileDefaultAddressLine2 { get; set; }

        public string DonorProfileDefaultAddressCity { get; set; }

        public string DonorProfileDefaultAddressRegion { get; set; }

        public string DonorProfileDefaultAddressPostalCode { get; set; }

        public string DonorProfileDefaultAddressCountry { get; set; }

        public string DonorProfileDefaultEmailAddress { get; set; }

        public string DonorProfileDefaultPhoneNumber { get; set; }

        /// <summary>
        /// Notes joined with "; ", newest first, each as "short date in client timezone:type:text";
        /// null when the source notes are null.
        /// </summary>
        public string DonorProfileNotes { get; set; }

        public string DonorRoles { get; set; }

        public string DonorSubRoles { get; set; }

        public string DonorTags { get; set; }

        public string CurrentProgramsOfWards { get; set; }

        public string CurrentlyEnrolledPrograms { get; set; }

        public string TermsAndProgramsEnrolled { get; set; }

        /// <summary>
        /// Count of entries in the date-range list, so zero when that list was null.
        /// </summary>
        public int NumberOfDonationsInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AverageDonationInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountPaidInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        /// <summary>
        /// Pledged total minus payments against those pledges, e.g. pledges of 1000 and 500 with
        /// 300 paid gives 1200.
        /// </summary>
        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountMatchedInDateRange { get; set; }

        /// <summary>
        /// Donated plus matched, e.g. 200 donated and 50 matched gives 250.
        /// </summary>
        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountResponsibleInDateRange { get; set; }

        public int NumberOfDonationsLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountDonatedLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AverageDonationLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountPaidLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountPaidLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal PledgeAmountRemainingLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountMatchedLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal AmountResponsibleLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal LargestDonationInDateRange { get; set; }
        /// <summary>
        /// Copied as text from the largest donation's DonatedOn; with no donations it comes from a
        /// default ForCounting.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal LargestDonationLifetime { get; set; }
        public string DateOfLargestDonationLifetime { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal LastGiftAmount { get; set; }
        public string LastGiftDate { get; set; }

        [Galsanex.Common.Lib.IsMoney]
        public decimal FirstGiftAmount { get; set; }
        public string FirstGiftDate { get; set; }

        /// <summary>
        /// Each source entry's TextValue is copied into Value; null when the source metadata is
        /// null.
        /// </summary>
        public List<MetaDataValue> MetaDatas { get; set; }

        /// <summary>
        /// The same description string on every row returned by one Create call.
        /// </summary>
        public string FilterDescription { get; set; }

        /// <summary>
        /// Returns one row per entry of RoleDonations, in the same order, so an empty input gives
        /// an empty list.
        /// </summary>
        public static List<RoleSummaryByDonorProfiles> Create(JalmeVo.APIs.Reports.Development.RoleSummary.Parameters Parameters, List<JalmeVo.APIs.Reports.Development.RoleSummaryByDonorProfile> RoleDonations, string BeginDateProper, string EndDateProper, JalmeVo.APIs.Reports.Development.RolePriorities Priorities, List<Guid> SelectedIDs = null)
        {

            // All roles and the filter text are built once before the loop, because the
            // description depends only on Parameters and not on any donor.
            var allRoles = JalmeVo.APIs.Reports.Development.RoleSummary.GetAllRoles();
            var FilterDescription = RoleSummaryByRoles.BuildFilterDescription(Parameters, allRoles);
            var startDate = Parameters.DonatedOnBeginDate;
            var endDate = Parameters.DonatedOnEndDate;

            var rollupDonors = new List<RoleSummaryByDonorProfiles>();
            foreach (var x in RoleDonations)
            {
                // Null donation lists become empty lists, so the Count, Sum and OrderBy calls
                // below return zeros and defaults instead of failing.
                var donationsInDateRange = x.DonationsInDateRange ?? new List<ForCounting>();
                var donationsLifetime = x.DonationsLifetime ?? new List<ForCounting>();

                // Summing as nullable decimals and then calling GetValueOrDefault gives 0 when
                // there is nothing to add.
                var amountDonatedLifetime = donationsLifetime.Select(y => (decimal?)y.Amount).Sum().GetValueOrDefault();

                var amountMatchedLifetime = donationsLifetime.Select(y => (decimal?)y.MatchedAmount).Sum().GetValueOrDefault();

                var amountResponsibleLifetime = amountDonatedLifetime + amountMatchedLifetime;
                // Guards against dividing by zero: three gifts totalling 150 average 50, and no
                // gifts average 0.
                var averageDonationLifetime = (donationsLifetime.Count == 0) ? 0 : amountDonatedLifetime / donationsLifetime.Count;

                // Payments are first summed within each donation and then totalled across
                // donations, so donations with no payments add 0.
                var amountPaidLifetime = donationsLifetime.Select(y => y.PaymentsAgainst.Select(z => (decimal?)z.Amount).Sum().GetValueOrDefault()).Sum();

                // Only the exact type strings "Completed Pledge" and "Open Pledge" count as
                // pledges, and the comparison is case-sensitive.
                var pledgeAmountPaidLifetime = donationsLifetime.Where(y => y.Type == "Completed Pledge" || y.Type == "Open Pledge").Select(y => y.PaymentsAgainst.Select(z => (decimal?)z.Amount).Sum().GetValueOrDefault()).Sum();
                // This is the full pledged amount, not yet reduced; the remaining balance is found
                // by subtracting paid pledges when the row is built.
                var pledgeAmountRemainingLifetime = donationsLifetime.Where(y => y.Type == "Completed Pledge" || y.Type == "Open Pledge").Select(y => (decimal?)y.Amount).Sum().GetValueOrDefault();

                // Same calculations as the lifetime figures, applied to the date-range list.
                var amountDonatedDateRange = donationsInDateRange.Select(y => (decimal?)y.Amount).Sum().GetValueOrDefault();
                var amountMatchedInDateRange = donationsInDateRange.Select(y => (decimal?)y.MatchedAmount).Sum().GetValueOrDefault();
                var amountResponsibleInDateRange = amountDonatedDateRange + amountMatchedInDateRange;
                var averageDonationInDateRange = (donationsInDateRange.Count == 0) ? 0 : amountDonatedDateRange / donationsInDateRange.Count;

                var amountPaidInDateRange = donationsInDateRange.Select(y => y.PaymentsAgainst.Select(z => (decimal?)z.Amount).Sum().GetValueOrDefault()).Sum();

                var pledgeAmountPaidInDateRange = donationsInDateRange.Where(y => y.Type == "Completed Pledge" || y.Type == "Open Pledge").Select(y => y.PaymentsAgainst.Select(z => (decimal?)z.Amount).Sum().GetValueOrDefault()).Sum();
                var pledgeAmountRemainingInDateRange = donationsInDateRange.Where(y => y.Type == "Completed Pledge" || y.Type == "Open Pledge").Select(y => (decimal?)y.Amount).Sum().GetValueOrDefault();

                // OrderByDescending is stable, so among equal amounts the donation listed first
                // wins; an empty list falls back to a new ForCounting.
                var largestDonationInDateRange = donationsInDateRange.OrderByDescending(y => y.Amount).FirstOrDefault() ?? new ForCounting();
                var largestDonationLifetime = donationsLifetime.OrderByDescending(y => y.Amount).FirstOrDefault() ?? new ForCounting();

                // DonatedOn is ordered as text, so which gift is earliest depends on the date
                // string format.
                var firstGift = donationsLifetime.OrderBy(y => y.DonatedOn).FirstOrDefault() ?? new ForCounting();
                // Uses the same ascending order and takes the last entry, so on equal dates the
                // one listed last in the input wins.
                var lastGift = donationsLifetime.OrderBy(y => y.DonatedOn).LastOrDefault() ?? new ForCounting();

                // Pledge "remaining" fields subtract paid from pledged here, and the largest,
                // first and last gift fields read Amount and DonatedOn from the fallbacks when the
                // lists are empty.
                var rollupDonor = new RoleSummaryByDonorProfiles()
                {
                    DonorProfileID = x.DonorProfileID,
                    DonorProfileGivingName = x.DonorProfileGivingName,
                    DonorProfileGreeting = x.DonorProfileGreeting,
                    DonorType = x.DonorType,
                    MembersInDonorProfile = x.Members != null ? string.Join(", ", x.Members.OrderBy(y => y.Lastname).ThenBy(y => y.Firstname).Select(y => $"{y.Firstname} {y.Lastname}")) : null,
                    DonorProfileNotes = x.DonorProfileNotes != null ? string.Join("; ", x.DonorProfileNotes.OrderByDescending(y => y.DateUtc).Select(y => $"{y.DateUtc.NormalizeToClientTimezone():d}:{y.NoteType}:{y.NoteText}")) : null,
                    FilterDescription = FilterDescription,

                    AmountDonatedInDateRange = amountDonatedDateRange,
                    AmountMatchedInDateRange = amountMatchedInDateRange,
                    AmountPaidInDateRange = amountPaidInDateRange,
                    AmountResponsibleInDateRange = amountResponsibleInDateRange,
                    AverageDonationInDateRange = averageDonationInDateRange,
                    NumberOfDonationsInDateRange = donationsInDateRange.Count,
                    PledgeAmountPaidInDateRange = pledgeAmountPaidInDateRange,
                    PledgeAmountRemainingInDateRange = pledgeAmountRemainingInDateRange - pledgeAmountPaidInDateRange,

                    AmountDonatedLifetime = amountDonatedLifetime,
                    AmountMatchedLifetime = amountMatchedLifetime,
                    AmountPaidLifetime = amountPaidLifetime,
                    AmountResponsibleLifetime = amountResponsibleLifetime,
                    AverageDonationLifetime = averageDonationLifetime,
                    PledgeAmountPaidLifetime = pledgeAmountPaidLifetime,
                    PledgeAmountRemainingLifetime = pledgeAmountRemainingLifetime - pledgeAmountPaidLifetime,

                    LargestDonationInDateRange = largestDonationInDateRange.Amount,
                    DateOfLargestDonationInDateRange = largestDonationInDateRange.DonatedOn,

                    LargestDonationLifetime = largestDonationLifetime.Amount,
                    DateOfLargestDonationLifetime = largestDonationLifetime.DonatedOn,

                    FirstGiftAmount = firstGift.Amount,
                    FirstGiftDate = firstGift.DonatedOn,
                    LastGiftAmount = lastGift.Amount,
                    LastGiftDate = lastGift.DonatedOn,
                    NumberOfDonationsLifetime = donationsLifetime.Count,
                    MetaDatas = x.MetaDatas == null ? null : x.MetaDatas.Select(y => new MetaDataValue
                    {
                        Key = y.Key,
                        Value = y.TextValue,
                        Type = y.Type
                    }).ToList()
                };


                var donation = donationsLifetime
                    .OrderByDescending(y => y.DonatedOn)
                    .FirstOrDefault();

                // Contact fields and member extras are filled only on request; otherwise they stay
                // null.
                if (Parameters.LoadAdditionalData)
                {
                    // A stored address counts only when AddressLine1 is non-empty, so an address
                    // with only a city or postal code is skipped entirely.
                    if (x.DonorProfileAddress != null && !string.IsNullOrEmpty(x.DonorProfileAddress.AddressLine1))
                    {
                        var defaultAddress = x.DonorProfileAddress;

                        rollupDonor.DonorProfileDefaultAddressLine1 = defaultAddress.AddressLine1;
                        rollupDonor.DonorProfileDefaultAddressLine2 = defaultAddress.AddressLine2;
                        rollupDonor.DonorProfileDefaultAddressCity = defaultAddress.City;
                        rollupDonor.DonorProfileDefaultAddressRegion = defaultAddress.Region;
                        rollupDonor.DonorProfileDefaultAddressPostalCode = defaultAddress.PostalCode;

                        // The combined line comes from the address object itself rather than from
                        // the separate fields set above.
                        rollupDonor.DonorProfileDefaultAddress = defaultAddress.ToSingleLine();
                    }

                    // An empty email string is treated the same as having no email and leaves the
                    // field null.
                    if (x.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(x.DonorProfileEmailAddress.EmailAddress))
                    {
                        rollupDonor.DonorProfileDefaultEmailAddress = x.DonorProfileEmailAddress.EmailAddress;
                    }

                    if (x.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(x.DonorProfilePhoneNumber.PhoneNumber))
                    {
                        // The check is on the raw PhoneNumber, but the stored value is the
                        // ToSingleLine form of the whole phone record.
                        rollupDonor.DonorProfileDefaultPhoneNumber = x.DonorProfilePhoneNumber.ToSingleLine();
                    }

                    // Runs after the contact fields are set and receives the donor's Members,
                    // which may be null.
                    InfoHelper.ApplyAdditionalInfo<RoleSummaryByDonorProfiles>(rollupDonor, x.Members);
                }

                // Every profile gets a row, even one with no donations, whose counts and amounts
                // are then all zero.
                rollupDonors.Add(rollupDonor);
            }

            return rollupDonors;

        }
    }
}
