/*
 * Builds a donation summary report with one row per donor profile. It copies the caller's report
 * parameters and adds the donor-profile filter, donation filter and selected IDs held by the base
 * datasource, then runs DonationSummaryByDonorProfileReport to fetch each profile's donations. For
 * every profile with at least one donation in the date range, it works out in-range and lifetime
 * totals for gifts, matches, payments and pledges, and picks the largest, first and last gifts. It
 * also turns members, notes and metadata into text. Contact, tag, role and program columns are
 * filled only when LoadAdditionalData is set, and rows come back sorted by giving name, each
 * carrying one shared description of the filters applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.MailChimp.Lib;
using Galsanex.Common.AuthNet.Lib;
using JalmeVo.Modules.Development;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    /// <summary>
    /// The class is both the datasource and its own row type: Run returns new instances of this
    /// class, one per donor profile, and the properties below are the report's columns.
    /// </summary>
    public class DonationSummaryByDonorProfileQueryVersion2 : GalsanexReportDatasourceBase<DonationSummaryByDonorProfileReport.Parameters, DonationSummaryByDonorProfileQueryVersion2>
    {



        /// <summary>
        /// Adds no checks of its own; the result is exactly what the base validation returns.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(DonationSummaryByDonorProfileReport.Parameters Parameters)
        {
            var baseResult = base.ValidateParameters(Parameters);





            return baseResult;
        }

        public override List<DonationSummaryByDonorProfileQueryVersion2> Run(DonationSummaryByDonorProfileReport.Parameters parameters)
        {

            // The filters and IDs are set on a fresh copy, so the caller's parameters object never
            // receives them; parameters itself is still read below for dates and
            // LoadAdditionalData.
            var apiQueryParameters = new DonationSummaryByDonorProfileReport.Parameters();
            apiQueryParameters.CopyProperties(parameters);
            // The donor-profile filter comes from the primary custom filter and the donation
            // filter from the secondary one, both built by the base class from its own state.
            apiQueryParameters.DonorProfileFilter = BuildCustomFilterForPrimary();
            apiQueryParameters.DonationFilter = BuildCustomFilterForSecondary();
            apiQueryParameters.RunForTheseDonorProfileIDsInstead = SelectedIDs;

            // One API call returns every matching profile with its in-range and lifetime donation
            // lists; every total below is computed in memory from those two lists.
            List<DonationSummaryByDonorProfileReport> apiResults = DonationSummaryByDonorProfileReport.Run(apiQueryParameters);
            var results = new List<DonationSummaryByDonorProfileQueryVersion2>();
            // This resets the caller's date only after the API has already used its copy, so only
            // the display strings and BuildFilterDescription see null where DateTime.MinValue
            // stood, and an unset date then stays out of the description.
            if (parameters.DonatedOnBeginDate == DateTime.MinValue)
            {
                parameters.DonatedOnBeginDate = null;
            }
            string beginDateDisplay = parameters.DonatedOnBeginDate.ToProperString();

            if (parameters.DonatedOnEndDate == DateTime.MinValue)
            {
                parameters.DonatedOnEndDate = null;
            }
            string endDateDisplay = parameters.DonatedOnEndDate.ToProperString();

            string filterDescription = BuildFilterDescription(parameters);
            var sortTypeChoices = new TopDonorsChoicePickList().GetItems(null);
            PickListItem selectedSortType = sortTypeChoices.Where(x => x.Value == parameters.SortByChoice).FirstOrDefault();
            bool queryIsForSingleDonorProfile = (SelectedIDs != null && SelectedIDs.Count > 0) || parameters.DonorProfileID.HasValue;


            foreach (var apiResult in apiResults)
            {
                // Null lists become empty so the sums and counts below still work; a profile with
                // no in-range donations is skipped entirely, even if it has lifetime giving.
                var donationsInDateRange = apiResult.DonationsInDateRange ?? new List<JalmeVo.Modules.Development.Donations.ForCounting>();
                var donationsAlltime = apiResult.DonationsLifetime ?? new List<JalmeVo.Modules.Development.Donations.ForCounting>();

                if (donationsInDateRange.Count == 0) { continue; }

                var amountDonatedLifetime = donationsAlltime.Select(x => x.Amount).Sum();
                var amountMatchedLifetime = donationsAlltime.Select(x => x.MatchedAmount).Sum();
                // Responsible adds matched gifts to the donor's own amount: 100 donated with 25
                // matched gives 125.
                var amountResponsibleLifetime = amountDonatedLifetime + amountMatchedLifetime;
                // The zero guard matters here because the lifetime list can be empty; with gifts
                // of 100, 50 and 30 the average is 180 / 3 = 60.
                var averageDonationLifetime = donationsAlltime.Count == 0 ? 0 : amountDonatedLifetime / donationsAlltime.Count;
                // Each donation's PaymentsAgainst amounts are summed first, then those sums are
                // totaled: payments of 40 and 10 on one gift and 20 on another give 70.
                var amountPaidLifetime = donationsAlltime.Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
                // Only a Type of exactly "Completed Pledge" or "Open Pledge" counts, compared
                // case-sensitively; donations of other types still count in the overall figures
                // but not in the pledge figures.
                var pledgeAmountPaidLifetime = donationsAlltime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
                var pledgeAmountResponsibleLifetime = donationsAlltime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.Amount).Sum();

                var amountDonatedInDateRange = donationsInDateRange.Select(x => x.Amount).Sum();
                var amountMatchedInDateRange = donationsInDateRange.Select(x => x.MatchedAmount).Sum();
                var amountResponsibleInDateRange = amountDonatedInDateRange + amountMatchedInDateRange;
                // The in-range count is never zero at this point because of the continue above, so
                // only the lifetime average actually needs its guard.
                var averageDonationInDateRange = donationsInDateRange.Count == 0 ? 0 : amountDonatedInDateRange / donationsInDateRange.Count;
                var amountPaidInDateRange = donationsInDateRange.Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
                var pledgeAmountPaidInDateRange = donationsInDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
                var pledgeAmountResponsibleInDateRange = donationsInDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.Amount).Sum();
                // OrderByDescending is stable, so among equal top amounts the one earliest in the
                // list wins. The empty-object fallback can only apply to the lifetime list, and
                // its Amount and DonatedOn are whatever a new ForCounting holds.
                var largestDonationInDateRangeObj = donationsInDateRange.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new JalmeVo.Modules.Development.Donations.ForCounting();
                var largestDonationAlltimeObj = donationsAlltime.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new JalmeVo.Modules.Development.Donations.ForCounting();
                // The latest gift is the last after an ascending sort on DonatedOn, so among equal
                // dates the one latest in list order wins, while the first gift takes the earliest
                // in list order.
                var latestDonationObj = donationsAlltime.OrderBy(x => x.DonatedOn).LastOrDefault() ?? new JalmeVo.Modules.Development.Donations.ForCounting();
                var firstDonationObj = donationsAlltime.OrderBy(x => x.DonatedOn).FirstOrDefault() ?? new JalmeVo.Modules.Development.Donations.ForCounting();


                // Remaining pledge is the pledged amount minus payments against pledges: an open
                // pledge of 500 with payments of 200 and 100 leaves 200, and the value goes
                // negative if payments exceed the pledge. Members are sorted by last then first
                // name as "First Last" joined by ", ". Notes run newest first, each as a short
                // date in the client timezone, then the type and text, separated by colons, with
                // notes joined by "; ". Each row gets the same filter description.
                var dsrow = new DonationSummaryByDonorProfileQueryVersion2()
                {
                    DonorProfileID = apiResult.DonorProfileID,
                    DonorProfileGivingName = apiResult.DonorProfileGivingName,
                    DonorProfileGreeting = apiResult.DonorProfileGreeting,
                    DonorType = apiResult.DonorType,

                    AmountDonatedInDateRange = amountDonatedInDateRange,
                    AmountMatchedInDateRange = amountMatchedInDateRange,
                    AmountPaidInDateRange = amountPaidInDateRange,
                    AmountResponsibleInDateRange = amountResponsibleInDateRange,
                    AverageDonationInDateRange = averageDonationInDateRange,
                    NumberOfDonationsInDateRange = donationsInDateRange.Count,
                    PledgeAmountPaidInDateRange = pledgeAmountPaidInDateRange,
                    PledgeAmountRemainingInDateRange = pledgeAmountResponsibleInDateRange - pledgeAmountPaidInDateRange,


                    AmountDonatedLifetime = amountDonatedLifetime,
                    AmountMatchedLifetime = amountMatchedLifetime,
                    AmountPaidLifetime = amountPaidLifetime,
                    AmountResponsibleLifetime = amountResponsibleLifetime,
                    AverageDonationLifetime = averageDonationLifetime,
                    PledgeAmountPaidLifetime = pledgeAmountPaidLifetime,
                    PledgeAmountRemainingLifetime = pledgeAmountResponsibleLifetime - pledgeAmountPaidLifetime,
                    LargestDonationInDateRange = largestDonationInDateRangeObj.Amount,
                    DateOfLargestDonationInDateRange = largestDonationInDateRangeObj.DonatedOn,
                    LargestDonationLifetime = largestDonationAlltimeObj.Amount,
                    DateOfLargestDonationLifetime = largestDonationAlltimeObj.DonatedOn,
                    FirstGiftAmount = firstDonationObj.Amount,
                    FirstGiftDate = firstDonationObj.DonatedOn,
                    LastGiftAmount = latestDonationObj.Amount,
                    LastGiftDate = latestDonationObj.DonatedOn,
                    NumberOfDonationsLifetime = donationsAlltime.Count,
                    FilterDescription = filterDescription,
                    MembersInDonorProfile = apiResult.Members == null ? null : string.Join(", ", apiResult.Members.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).Select(x => string.Format("{0} {1}", x.Firstname, x.Lastname))),
                    DonorProfileNotes = apiResult.DonorProfileNotes == null ? null : string.Join("; ", apiResult.DonorProfileNotes.OrderByDescending(x => x.DateUtc).Select(x => string.Format("{0:d}:{1}:{2}", ClientSettingsHelper.NormalizeToClientTimezone(x.DateUtc), x.NoteType, x.NoteText))),
                    MetaDatas = apiResult.MetaDatas == null ? null : apiResult.MetaDatas.Select(x => new MetaDataValue() { Key = x.Key, Value = x.TextValue, Type = x.Type }).ToList()
                };
                
                // Without LoadAdditionalData the contact, tag, role and program columns stay null.
                if (parameters.LoadAdditionalData)
                {
                    // The address is copied only when AddressLine1 is non-empty; otherwise every
                    // address column stays null, even if city or postal code exist.
                    if (apiResult.DonorProfileAddress != null && !string.IsNullOrEmpty(apiResult.DonorProfileAddress.AddressLine1))
                    {
                        var defaultAddress = apiResult.DonorProfileAddress;
                        dsrow.DonorProfileDefaultAddressLine1 = defaultAddress.AddressLine1;
                        dsrow.DonorProfileDefaultAddressLine2 = defaultAddress.AddressLine2;
                        dsrow.DonorProfileDefaultAddressCity = defaultAddress.City;
                        dsrow.DonorProfileDefaultAddressRegion = defaultAddress.Region;
                        dsrow.DonorProfileDefaultAddressPostalCode = defaultAddress.PostalCode;
                        dsrow.DonorProfileDefaultAddress = defaultAddress.ToSingleLine();
                    }
                    if (apiResult.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(apiResult.DonorProfileEmailAddress.EmailAddress))
                    {
                        dsrow.DonorProfileDefaultEmailAddress = apiResult.DonorProfileEmailAddress.EmailAddress;
                    }
                    if (apiResult.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(apiResult.DonorProfilePhoneNumber.PhoneNumber))
                    {
                        // The phone column comes from ToSingleLine on the phone object, not the
                        // bare PhoneNumber that the check tests.
                        dsrow.DonorProfileDefaultPhone = apiResult.DonorProfilePhoneNumber.ToSingleLine();
                    }
                    // Tags and roles list members in API order, not the name order used for
                    // MembersInDonorProfile, each as "First Last: a;b" with values sorted. A
                    // member with none still appears with nothing after the colon.
                    dsrow.DonorTags = apiResult.Members == null ? null : string.Join(", ", apiResult.Members.Select(m => string.Format("{0} {1}: ", m.Firstname, m.Lastname) + (m.Tags == null ? "" : string.Join(";", m.Tags.OrderBy(x => x)))));
                    dsrow.DonorRoles = apiResult.Members == null ? null : string.Join(", ", apiResult.Members.Select(m => string.Format("{0} {1}: ", m.Firstname, m.Lastname) + (m.Roles == null ? "" : string.Join(";", m.Roles.OrderBy(x => x)))));

                    // Program lists keep their API order and are joined with "," and no space,
                    // while members are separated by ", ".
                    dsrow.CurrentlyEnrolledPrograms = apiResult.Members == null ? null : string.Join(", ", apiResult.Members.Select(m => string.Format("{0} {1}: ", m.Firstname, m.Lastname) + (m.CurrentlyEnrolledPrograms == null ? "" : string.Join(",", m.CurrentlyEnrolledPrograms))));
                    dsrow.CurrentProgramsOfWards = apiResult.Members == null ? null : string.Join(", ", apiResult.Members.Select(m => string.Format("{0} {1}: ", m.Firstname, m.Lastname) + (m.CurrentProgramsOfWards == null ? "" : string.Join(",", m.CurrentProgramsOfWards))));
                    dsrow.TermsAndProgramsEnrolled = apiResult.Members == null ? null : string.Join(", ", apiResult.Members.Select(m => string.Format("{0} {1}: ", m.Firstname, m.Lastname) + (m.TermsAndProgramsEnrolled == null ? "" : string.Join(",", m.TermsAndProgramsEnrolled))));
                }
                results.Add(dsrow);
            }

            // The final order depends only on giving name, not on API order; the default string
            // ordering puts null names first.
            var orderedResults = results.OrderBy(x => x.DonorProfileGivingName).ToList();

            return orderedResults;
        }



        /// <summary>
        /// The filter values go to the helper by position, together with the labels "Donor Profile"
        /// and "Donation", each paired with its primary or secondary custom and system filter. The
        /// parts it returns are joined with ", ".
        /// </summary>
        private string BuildFilterDescription(DonationSummaryByDonorProfileReport.Parameters parameters)
        {
            var allParts = FilterDescriptionHelper.GetAllParts(
                        parameters.FundID,
                        parameters.CampaignID,
                        parameters.AppealID,
                        parameters.InKindChoice,
                        parameters.AnonymousDonationChoice,
                        parameters.DonationType,
                        null,
                        parameters.DonatedOnBeginDate,
                        parameters.DonatedOnEndDate,
                        "Donor Profile",
                        PrimaryCustomFilter,
                        PrimarySystemFilter,
                        "Donation",
                        SecondaryCustomFilter,
                        SecondarySystemFilter);


            string filterDescription = string.Join(", ", allParts);
            return filterDescription;
        }

        /// <summary>
        /// Each entry copies the key, text value and type of an API metadata item; the column is
        /// null when the API returns no metadata list.
        /// </summary>
        public List<MetaDataValue> MetaDatas { get; set; }
        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGreeting { get; set; }
        public string DonorProfileDefaultAddress { get; set; }
        public string DonorProfileDefaultAddressLine1 { get; set; }
        public string DonorProfileDefaultAddressLine2 { get; set; }
        public string DonorProfileDefaultAddressCity { get; set; }
        public string DonorProfileDefaultAddressRegion { get; set; }
        public string DonorProfileDefaultAddressPostalCode { get; set; }
        public string DonorProfileDefaultAddressCountry { get; set; }
        public string DonorProfileDefaultEmailAddress { get; set; }
        public string DonorProfileDefaultPhone { get; set; }
        /// <summary>
        /// Holds all notes flattened into one string, newest first, in the format built in Run.
        /// </summary>
        public string DonorProfileNotes { get; set; }
        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        public string FilterDescription { get; set; }
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// The decimal columns marked IsMoney are currency amounts summed or picked from the
        /// donation lists in Run.
        /// </summary>
        [IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }
        [IsMoney]
        public decimal AverageDonationInDateRange { get; set; }
        [IsMoney]
        public decimal AmountPaidInDateRange { get; set; }
        [IsMoney]
        public decimal PledgeAmountPaidInDateRange { get; set; }
        [IsMoney]
        public decimal PledgeAmountRemainingInDateRange { get; set; }
        [IsMoney]
        public decimal AmountMatchedInDateRange { get; set; }
        [IsMoney]
        public decimal AmountResponsibleInDateRange { get; set; }
        public int NumberOfDonationsLifetime { get; set; }
        [IsMoney]
        public decimal AmountDonatedLifetime { get; set; }
        [IsMoney]
        public decimal AverageDonationLifetime { get; set; }
        [IsMoney]
        public decimal AmountPaidLifetime { get; set; }
        [IsMoney]
        public decimal PledgeAmountPaidLifetime { get; set; }
        [IsMoney]
        public decimal PledgeAmountRemainingLifetime { get; set; }
        [IsMoney]
        public decimal AmountMatchedLifetime { get; set; }
        [IsMoney]
        public decimal AmountResponsibleLifetime { get; set; }
        [IsMoney]
        public decimal LargestDonationInDateRange { get; set; }
        /// <summary>
        /// Holds the DonatedOn value of the donation chosen as largest, as text.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }
        [IsMoney]
        public decimal LargestDonationLifetime { get; set; }
        public string DateOfLargestDonationLifetime { get; set; }
        [IsMoney]
        public decimal LastGiftAmount { get; set; }
        public string LastGiftDate { get; set; }
        [IsMoney]
        public decimal FirstGiftAmount { get; set; }
        public string FirstGiftDate { get; set; }

        /// <summary>
        /// Run takes DonationSummaryByDonorProfileReport.Parameters, not this nested type.
        /// </summary>
        public class Parameters
        {
            public Guid? CampaignID { get; set; }
            public Guid? AppealID { get; set; }
            public Guid? FundID { get; set; }
            public string DonationType { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            public DateTime? DonatedOnBeginDate { get; set; }
            public DateTime? DonatedOnEndDate { get; set; }
            public string CreditType { get; set; }
            public Guid? DonorProfileID { get; set; }
            public QueryModifier Modifier { get; set; }
            public bool LoadAdditionalData { get; set; }
        }
    }
}
