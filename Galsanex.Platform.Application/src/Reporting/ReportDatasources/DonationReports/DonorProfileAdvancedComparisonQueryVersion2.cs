/*
 * Validates a pair of date ranges (left and right criteria), passes the parameters to the external
 * donor profile comparison report, and turns each returned donor profile into one flat report row.
 * Run copies the parameters onto the API input, attaches the selected IDs and the primary and
 * secondary custom filters from the base class, then runs the report. Fund, campaign and appeal
 * lists are loaded once per run and shared by both filter descriptions. For each profile it
 * derives in-range and lifetime totals, pledge balances, largest, first and last gifts, and a
 * per-year breakdown, and on request adds contact details. The rows come back sorted by giving
 * name.
 */
using JalmeVo.Modules.Development.Donations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    /// <summary>
    /// The same type is both the datasource and the row it returns, so the generic base is closed
    /// over this class and its nested Parameters.
    /// </summary>
    public class DonorProfileAdvancedComparisonQueryVersion2 : GalsanexReportDatasourceBase<DonorProfileAdvancedComparisonQueryVersion2.Parameters, DonorProfileAdvancedComparisonQueryVersion2>, IAdditionalProfileMembersInformation
    {
        /// <summary>
        /// Each side fails only when both its begin and end dates are empty, so supplying just an
        /// end date passes; errors are keyed to the begin-date field of that side.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var validationresults = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Parameters.DonatedOnBeginDate) && string.IsNullOrEmpty(Parameters.DonatedOnEndDate))
                validationresults.AddResult("DonatedOnBeginDate", "Please provide a date range for the left criteria.");
            if (string.IsNullOrEmpty(Parameters.DonatedOnBeginDateOpposite) && string.IsNullOrEmpty(Parameters.DonatedOnEndDateOpposite))
                validationresults.AddResult("DonatedOnBeginDateOpposite", "Please provide a date range for the right criteria.");
            return validationresults;
        }

        /// <summary>
        /// Builds one row per profile returned by the API and returns the rows ordered by
        /// DonorProfileGivingName; an empty API result gives an empty list.
        /// </summary>
        public override List<DonorProfileAdvancedComparisonQueryVersion2> Run(Parameters parameters)
        {
            JalmeVo.APIs.Reports.Development.DonorProfileAdvancedComparisonReport.Parameters newInput = new JalmeVo.APIs.Reports.Development.DonorProfileAdvancedComparisonReport.Parameters();
            // The assignments below run after the copy, so they replace anything copied under the
            // same names; RunForTheseDonorProfileIDsInstead from the caller is always replaced by
            // SelectedIDs.
            newInput.CopyProperties(parameters);
            newInput.RunForTheseDonorProfileIDsInstead = SelectedIDs;
            newInput.DonorProfileFilter = BuildCustomFilterForPrimary();
            newInput.DonationsFilter = BuildCustomFilterForSecondary();
            // A null or empty operator becomes "Not"; the same value is written to every row as
            // FilterOperatorDescription.
            if (string.IsNullOrEmpty(newInput.Operator))
                newInput.Operator = "Not";
            var info = JalmeVo.APIs.Reports.Development.DonorProfileAdvancedComparisonReport.Run(newInput);

            // A missing or unparsable date becomes default(DateTime) through GetValueOrDefault;
            // only the left range feeds the per-year breakdown, while the opposite dates appear
            // only in descriptions.
            var begin = newInput.DonatedOnBeginDate.ToDateTimeNullable().GetValueOrDefault();
            var end = newInput.DonatedOnEndDate.ToDateTimeNullable().GetValueOrDefault();
            var begin_string = begin.ToProperString();
            var end_string = end.ToProperString();


            // Loaded once so both descriptions can turn fund, campaign and appeal IDs into
            // readable parts without querying again.
            var Funds = Fund.App.Search().PagedData;
            var Campaigns = DonationCampaign.App.Search().PagedData;
            var Appeals = DonationAppeal.App.Search().PagedData;
            string filter_description = BuildFilterDescription(parameters, Funds, Campaigns, Appeals);
            string filter_opposite_description = BuildFilterDescriptionOpposite(parameters, Funds, Campaigns, Appeals);
            
            // Joining a single string returns it unchanged, so this equals filter_description.
            string customFilterInformation = string.Join(", ",
                filter_description
                );
            string customFilterInformationOpposite = string.Join(", ",
                filter_opposite_description);


            string my_showing_description = "Donor Profile Advanced Comparison";
            var finalResults = new List<DonorProfileAdvancedComparisonQueryVersion2>();

            foreach (var item in info)
            {
                // Null lists are replaced with empty ones, so sums come out 0, counts 0 and the
                // averages take their zero branch.
                var my_donations_in_date_range = item.DonationsInDateRange ?? new List<ForCounting>();
                var my_donations_lifetime = item.DonationsLifetime ?? new List<ForCounting>();
                decimal my_lifetime_amountDonated = my_donations_lifetime.Select(x => x.Amount).Sum();
                decimal my_lifetime_amountMatched = my_donations_lifetime.Select(x => x.MatchedAmount).Sum();
                // Responsible is donated plus matched, e.g. 100 donated and 50 matched gives 150.
                decimal my_lifetime_amountResponsible = my_lifetime_amountDonated + my_lifetime_amountMatched;
                // Guards the division on empty lists; 3 donations totalling 300 give an average of
                // 100.
                decimal my_lifetime_averageDonation = my_donations_lifetime.Count == 0 ? 0.00M : my_lifetime_amountDonated / my_donations_lifetime.Count;
                // Paid sums the payments against every donation whatever its type, while the
                // pledge figure below keeps only "Completed Pledge" and "Open Pledge" rows.
                decimal my_lifetime_amountPaid = my_donations_lifetime.Sum(x => x.PaymentsAgainst.Select(p => p.Amount).Sum());
                decimal my_lifetime_pledgeAmountPaid = my_donations_lifetime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Sum(x => x.PaymentsAgainst.Select(p => p.Amount).Sum());
                // Despite the name this holds the total pledged amount; the row's remaining value
                // is this minus pledge payments, so a 500 pledge with 200 paid leaves 300.
                decimal my_lifetime_pledgeAmountUnpaid = my_donations_lifetime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.Amount).Sum();

                decimal my_dateRange_amountDonated = my_donations_in_date_range.Select(x => x.Amount).Sum();
                decimal my_dateRange_amountMatched = my_donations_in_date_range.Select(x => x.MatchedAmount).Sum();
                decimal my_dateRange_amountResponsible = my_dateRange_amountDonated + my_dateRange_amountMatched;
                decimal my_dateRange_averageDonation = my_donations_in_date_range.Count == 0 ? 0.00M : my_dateRange_amountDonated / my_donations_in_date_range.Count;
                decimal my_dateRange_amountPaid = my_donations_in_date_range.Sum(x => x.PaymentsAgainst.Select(p => p.Amount).Sum());
                decimal my_dateRange_pledgeAmountPaid = my_donations_in_date_range.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Sum(x => x.PaymentsAgainst.Select(p => p.Amount).Sum());
                decimal my_dateRange_pledgeAmountUnpaid = my_donations_in_date_range.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.Amount).Sum();

                // LINQ ordering is stable, so among equal amounts the earliest in list order wins;
                // an empty list yields a fresh ForCounting, so the row gets its default values
                // instead of a null reference.
                ForCounting my_max_donation_inDateRange = my_donations_in_date_range.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();
                ForCounting my_max_donation_lifetime = my_donations_lifetime.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();

                // Ordering compares the DonatedOn strings; the first gift is the first element and
                // the last gift the last, and among equal dates the last gift is the later one in
                // list order.
                ForCounting lastdonationaboveall = my_donations_lifetime.OrderBy(x => x.DonatedOn).LastOrDefault() ?? new ForCounting();
                ForCounting firstdonationaboveall = my_donations_lifetime.OrderBy(x => x.DonatedOn).FirstOrDefault() ?? new ForCounting();

                // Amount and count are overwritten each year; the two strings accumulate one entry
                // per year.
                decimal amountOfDonationsFinal = 0;
                String amountOfDonationsInYears = "";
                Int32 numberOfDonationsFinal = 0;
                String numberOfDonationsInYears = "";

                // The window count is end.Year minus begin.Year, clamped at 0, and 0 when the
                // begin date is missing; begin 2020-03-15 and end 2023-01-10 give 3 windows, while
                // dates in the same calendar year give none and leave both strings empty.
                IEnumerable<int> range = System.Linq.Enumerable.Range(0, newInput.DonatedOnBeginDate.ToDateTimeNullable().HasValue ? Math.Max(0, end.Year - begin.Year) : 0);
                DateTime current_year_of_range_start = new DateTime();
                DateTime current_year_of_range_end = new DateTime();
                foreach (var yearnumber in range)
                {
                    // Each window starts on the begin date shifted by whole years and ends the day
                    // before the next anniversary, e.g. 2020-03-15 to 2021-03-14, then 2021-03-15
                    // to 2022-03-14.
                    current_year_of_range_start = (begin.AddYears(yearnumber));
                    current_year_of_range_end = begin.AddYears(yearnumber + 1).AddDays(-1);
                    // Only in-range donations are split into windows, each bound inclusive; the
                    // count below repeats the same date test.
                    amountOfDonationsFinal = my_donations_in_date_range
                        .Where(x => Convert.ToDateTime(x.DonatedOn) >= current_year_of_range_start && Convert.ToDateTime(x.DonatedOn) <= current_year_of_range_end)
                        .Select(x => x.Amount)
                        .Sum();

                    numberOfDonationsFinal = my_donations_in_date_range
                        .Where(x => Convert.ToDateTime(x.DonatedOn) >= current_year_of_range_start && Convert.ToDateTime(x.DonatedOn) <= current_year_of_range_end).Count();

                    // "; " is prepended to every entry after the first, giving text like "YEAR 1:
                    // start - end (amount); YEAR 2: ..."; the count string uses the same layout
                    // with a plain number.
                    amountOfDonationsInYears += string.Format("{0}YEAR {1}: {2} - {3} ({4})", yearnumber > 0 ? "; " : "", yearnumber + 1, current_year_of_range_start.ToShortDateString(), current_year_of_range_end.ToShortDateString(), amountOfDonationsFinal.ToMoneyString());
                    numberOfDonationsInYears += string.Format("{0}YEAR {1}: {2} - {3} ({4})", yearnumber > 0 ? "; " : "", yearnumber + 1, current_year_of_range_start.ToShortDateString(), current_year_of_range_end.ToShortDateString(), numberOfDonationsFinal);
                }


                // Remaining pledge values are pledged minus pledge payments and go negative if
                // payments exceed the pledge; members are joined by last then first name with ",
                // ", notes newest first with "; ", and a null source gives null rather than an
                // empty string.
                var final = new DonorProfileAdvancedComparisonQueryVersion2()
                {
                    DonorProfileID = item.DonorProfileID,
                    DonorProfileGivingName = item.DonorProfileGivingName,
                    DonorProfileGreeting = item.DonorProfileGreeting,
                    DonorType = item.DonorType,
                    AmountDonatedInDateRange = my_dateRange_amountDonated,
                    AmountDonatedEachYearInDateRange = amountOfDonationsInYears,
                    AmountMatchedInDateRange = my_dateRange_amountMatched,
                    AmountPaidInDateRange = my_dateRange_amountPaid,
                    AmountResponsibleInDateRange = my_dateRange_amountResponsible,
                    AverageDonationInDateRange = my_dateRange_averageDonation,
                    NumberOfDonationsInDateRange = my_donations_in_date_range.Count,
                    NumberOfDonationsEachYearInDateRange = numberOfDonationsInYears,
                    PledgeAmountPaidInDateRange = my_dateRange_pledgeAmountPaid,
                    PledgeAmountRemainingInDateRange = my_dateRange_pledgeAmountUnpaid - my_dateRange_pledgeAmountPaid,
                    AmountDonatedLifetime = my_lifetime_amountDonated,
                    AmountMatchedLifetime = my_lifetime_amountMatched,
                    AmountPaidLifetime = my_lifetime_amountPaid,
                    AmountResponsibleLifetime = my_lifetime_amountResponsible,
                    AverageDonationLifetime = my_lifetime_averageDonation,
                    PledgeAmountPaidLifetime = my_lifetime_pledgeAmountPaid,
                    PledgeAmountRemainingLifetime = my_lifetime_pledgeAmountUnpaid - my_lifetime_pledgeAmountPaid,
                    LargestDonationInDateRange = my_max_donation_inDateRange.Amount,
                    DateOfLargestDonationInDateRange = my_max_donation_inDateRange.DonatedOn,
                    LargestDonationLifetime = my_max_donation_lifetime.Amount,
                    DateOfLargestDonationLifetime = my_max_donation_lifetime.DonatedOn,
                    FirstGiftAmount = firstdonationaboveall.Amount,
                    FirstGiftDate = firstdonationaboveall.DonatedOn,
                    LastGiftAmount = lastdonationaboveall.Amount,
                    LastGiftDate = lastdonationaboveall.DonatedOn,
                    NumberOfDonationsLifetime = my_donations_lifetime.Count,
                    FilterDescription = customFilterInformation,
                    FilterOppositeDescription = customFilterInformationOpposite,
                    FilterOperatorDescription = newInput.Operator,
                    ShowingDescription = my_showing_description,
                    MembersInDonorProfile = item.Members != null ? String.Join(", ",
                                            item.Members.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).Select(x => x.Firstname + " " + x.Lastname)) : null,
                    DonorProfileNotes = item.DonorProfileNotes != null ? String.Join("; ",
                                            item.DonorProfileNotes.OrderByDescending(x => x.DateUtc).Select(x => x.NoteText)) : null,
                    MetaDatas = item.MetaDatas == null ? null : item.MetaDatas.Select(x => new MetaDataValue()
                    {
                        Key = x.Key,
                        Value = x.TextValue,
                        Type = x.Type
                    }).ToList()
                };

                
                // Among donations sharing a DonatedOn value, stable descending order picks the
                // first in list order, while LastGift picks the last, so these fields and LastGift
                // can name different donations from the same date; with no donations these fields
                // keep their defaults.
                var lastDonation = my_donations_lifetime.OrderByDescending(x => x.DonatedOn).FirstOrDefault();
                if (lastDonation != null)
                {
                    final.LastDonatedDate = lastDonation.DonatedOn;
                    final.LastDonationAmount = lastDonation.Amount;
                    final.LastDonationType = lastDonation.Type;
                }

                // Contact fields and the extra info are filled only when the caller asks for them,
                // otherwise they stay null.
                if (parameters.LoadAdditionalData)
                {
                    // The address is copied only when its first line is non-empty, so an address
                    // holding only a city is skipped entirely.
                    if (item.DonorProfileAddress != null && !string.IsNullOrEmpty(item.DonorProfileAddress.AddressLine1))
                    {
                        var address = item.DonorProfileAddress;
                        final.DonorProfileDefaultAddressLine1 = address.AddressLine1;
                        final.DonorProfileDefaultAddressLine2 = address.AddressLine2;
                        final.DonorProfileDefaultAddressCity = address.City;
                        final.DonorProfileDefaultAddressRegion = address.Region;
                        final.DonorProfileDefaultAddressPostalCode = address.PostalCode;

                        final.DonorProfileDefaultAddress = address.ToSingleLine();
                    }

                    if (item.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(item.DonorProfileEmailAddress.EmailAddress))
                    {
                        final.DonorProfileDefaultEmailAddress = item.DonorProfileEmailAddress.EmailAddress;
                    }

                    // The check looks at PhoneNumber, but the stored value is the whole phone
                    // record rendered by ToSingleLine.
                    if (item.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(item.DonorProfilePhoneNumber.PhoneNumber))
                    {
                        final.DonorProfileDefaultPhoneNumber = item.DonorProfilePhoneNumber.ToSingleLine();
                    }

                    // Given the finished row and the profile's members, and only on the
                    // additional-data path.
                    InfoHelper.ApplyAdditionalInfo(final, item.Members);
                }
                finalResults.Add(final);
            }
            // The default string comparer is used, so rows with a null giving name sort first.
            var result = finalResults.OrderBy(x => x.DonorProfileGivingName).ToList();

            return result;
        }
        /// <summary>
        /// Describes the left criteria; DonationType, InKindChoice and AnonymousDonationChoice are
        /// shared with the right side, and the "Donor Profile" and "Donation" labels pair with the
        /// primary and secondary filters from the base class.
        /// </summary>
        private string BuildFilterDescription(
           Parameters parameters,
           List<Fund.Full> Funds,
           List<DonationCampaign.Full> Campaigns,
           List<DonationAppeal.Full> Appeals
           )
        {
            var data = FilterDescriptionHelper.GetAllParts(
                parameters.FundID,
                Funds,
                parameters.CampaignID,
                Campaigns,
                parameters.AppealID,
                Appeals,
                parameters.InKindChoice,
                parameters.AnonymousDonationChoice,
                parameters.DonationType,
                null,
                parameters.DonatedOnBeginDate.ToDateTimeNullable(),
                parameters.DonatedOnEndDate.ToDateTimeNullable(),

                "Donor Profile",
                PrimaryCustomFilter,
                PrimarySystemFilter,

                "Donation",
                SecondaryCustomFilter,
                SecondarySystemFilter
                );
            // The parts come back as a sequence and are flattened into one comma-separated line.
            var result = string.Join(", ", data);
            return result;
        }

        /// <summary>
        /// Differs from BuildFilterDescription only in using the Opposite fund, campaign, appeal
        /// and date values; every other argument is identical.
        /// </summary>
        private string BuildFilterDescriptionOpposite(
           Parameters parameters,
           List<Fund.Full> Funds,
           List<DonationCampaign.Full> Campaigns,
           List<DonationAppeal.Full> Appeals
           )
        {
            var data =  FilterDescriptionHelper.GetAllParts(
                parameters.FundIDOpposite,
                Funds,
                parameters.CampaignIDOpposite,
                Campaigns,
                parameters.AppealIDOpposite,
                Appeals,
                parameters.InKindChoice,
                parameters.AnonymousDonationChoice,
                parameters.DonationType,
                null,
                parameters.DonatedOnBeginDateOpposite.ToDateTimeNullable(),
                parameters.DonatedOnEndDateOpposite.ToDateTimeNullable(),

                "Donor Profile",
                PrimaryCustomFilter,
                PrimarySystemFilter,

                "Donation",
                SecondaryCustomFilter,
                SecondarySystemFilter
                );
            var result = string.Join(", ", data);
            return result;

        }
        /// <summary>
        /// XmlIgnore keeps this list out of XmlSerializer output; each entry takes its Value from
        /// the source TextValue.
        /// </summary>
        [XmlIgnore]
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }

        // CUSTOM PROPERTIES
        [DoNotExport]
        public string ShowingDescription { get; set; }

        /// <summary>
        /// The same text is written to every row of a run.
        /// </summary>
        [DoNotExport]
        public string FilterDescription { get; set; }

        /// <summary>
        /// Describes the right-hand criteria and, like FilterDescription, is repeated on every row.
        /// </summary>
        [DoNotExport]
        public string FilterOppositeDescription { get; set; }

        /// <summary>
        /// Holds the operator after the "Not" default has been applied.
        /// </summary>
        [DoNotExport]
        public string FilterOperatorDescription { get; set; }


        // YOU MUST INCLUDE THESE PROPERTIES:
        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorType { get; set; }
        public string MembersInDonorProfile { get; set; }
        public string DonorProfileGreeting { get; set; }
        public string DonorProfileDefaultAddress { get; set; }
        public string DonorProfileDefaultAddressLine1 { get; set; }
        public string DonorProfileDefaultAddressLine2 { get; set; }
        public string DonorProfileDefaultAddressCity { get; set; }
        public string DonorProfileDefaultAddressRegion { get; set; }
        public string DonorProfileDefaultAddressPostalCode { get; set; }
        public string DonorProfileDefaultAddressCountry { get; set; }
        public string DonorProfileDefaultEmailAddress { get; set; }
        public string DonorProfileDefaultPhoneNumber { get; set; }
        public string DonorProfileNotes { get; set; }
        public string LastDonatedDate { get; set; }
        /// <summary>
        /// Derived from LastDonatedDate on every read and has no setter, so it always follows the
        /// stored string.
        /// </summary>
        public string LastDonatedDateFormatted { get { return LastDonatedDate.ToDateTimeNullable().ToShortDate(); } }
        public string LastDonationType { get; set; }
        /// <summary>
        /// Stays 0 when the profile has no lifetime donations.
        /// </summary>
        public decimal LastDonationAmount { get; set; }
        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// Per-year text built in the window loop; empty when no full window exists.
        /// </summary>
        public string NumberOfDonationsEachYearInDateRange { get; set; }
        [IsMoney] public decimal AmountDonatedInDateRange { get; set; }
        /// <summary>
        /// Same layout as the count text, with amounts formatted by ToMoneyString.
        /// </summary>
        public string AmountDonatedEachYearInDateRange { get; set; }
        [IsMoney] public decimal AverageDonationInDateRange { get; set; }
        [IsMoney] public decimal AmountPaidInDateRange { get; set; }
        [IsMoney] public decimal PledgeAmountPaidInDateRange { get; set; }
        /// <summary>
        /// Pledged amount minus payments against pledges, both limited to the left date range.
        /// </summary>
        [IsMoney] public decimal PledgeAmountRemainingInDateRange { get; set; }
        [IsMoney] public decimal AmountMatchedInDateRange { get; set; }
        /// <summary>
        /// In-range donated plus in-range matched.
        /// </summary>
        [IsMoney] public decimal AmountResponsibleInDateRange { get; set; }

        public int NumberOfDonationsLifetime { get; set; }
        [IsMoney] public decimal AmountDonatedLifetime { get; set; }
        /// <summary>
        /// Lifetime donated divided by lifetime count, or 0 when there are none.
        /// </summary>
        [IsMoney] public decimal AverageDonationLifetime { get; set; }
        [IsMoney] public decimal AmountPaidLifetime { get; set; }
        [IsMoney] public decimal PledgeAmountPaidLifetime { get; set; }
        /// <summary>
        /// Lifetime pledged minus lifetime pledge payments.
        /// </summary>
        [IsMoney] public decimal PledgeAmountRemainingLifetime { get; set; }
        [IsMoney] public decimal AmountMatchedLifetime { get; set; }
        [IsMoney] public decimal AmountResponsibleLifetime { get; set; }

        [IsMoney] public decimal LargestDonationInDateRange { get; set; }
        /// <summary>
        /// Copied as a string from the largest in-range donation; null when a fresh ForCounting
        /// stood in for an empty list.
        /// </summary>
        public string DateOfLargestDonationInDateRange { get; set; }
        [IsMoney] public decimal LargestDonationLifetime { get; set; }
        public string DateOfLargestDonationLifetime { get; set; }

        // This query returns 2 columns for the FIRST and LAST GIFT - If there were multiple on the date, one of them is returned
        [IsMoney] public decimal LastGiftAmount { get; set; }
        public string LastGiftDate { get; set; }

        [IsMoney] public decimal FirstGiftAmount { get; set; }
        public string FirstGiftDate { get; set; }


        // STANDARD SUGAR COAT INSTRUCTIONS
        public class Parameters
        {
            /// <summary>
            /// When false, Run skips the contact fields and the additional-info call.
            /// </summary>
            public bool LoadAdditionalData { get; set; }
            public string CampaignID { get; set; }
            public string AppealID { get; set; }
            public string FundID { get; set; }

            /// <summary>
            /// These choices are shared by both sides' descriptions rather than having Opposite
            /// counterparts.
            /// </summary>
            public string DonationType { get; set; }
            public string InKindChoice { get; set; }

            public string AnonymousDonationChoice { get; set; }


            /// <summary>
            /// The left range: validation needs at least one of the pair, and the begin date also
            /// anchors the per-year windows.
            /// </summary>
            public string DonatedOnBeginDate { get; set; }
            public string DonatedOnEndDate { get; set; }

            /// <summary>
            /// The right-hand criteria; here they feed validation and FilterOppositeDescription.
            /// </summary>
            public string CampaignIDOpposite { get; set; }
            public string AppealIDOpposite { get; set; }
            public string FundIDOpposite { get; set; }
            public string DonatedOnBeginDateOpposite { get; set; }
            public string DonatedOnEndDateOpposite { get; set; }

            /// <summary>
            /// Null or empty becomes "Not" before the report runs.
            /// </summary>
            public string Operator { get; set; }
            public Guid SuperTermID { get; set; }
            public QueryModifier Modifier { get; set; }

            /// <summary>
            /// Run always overwrites this with SelectedIDs, so a caller's value here is not used.
            /// </summary>
            public List<Guid> RunForTheseDonorProfileIDsInstead { get; set; }
            public bool RequireConsecutiveGivingInYearsSelected { get; set; }
        }
    }
}
