/*
 * Builds a ranked "top donors" report in which each row sums one donor profile's giving over its
 * lifetime and over a chosen date range. The class is both the report datasource and its row type.
 * Run copies the parameters and the primary and secondary custom filters into the external report
 * API's parameters, then calls that API. Each returned record becomes one row with totals,
 * averages, pledge balances, per-year breakdown strings, the largest, first and last gifts, and,
 * when asked for, contact details. Rows are then densely ranked by the measure SortByChoice picks
 * and cut to the top count or percentage, or kept by selected IDs.
 */
using JalmeVo.Modules.Development.Donations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    /// <summary>
    /// Report datasource whose Run returns instances of this same class, one per donor profile.
    /// </summary>
    public class TopDonorsByDonorProfileQueryVersion2 : GalsanexReportDatasourceBase<TopDonorsByDonorProfileQueryVersion2.Parameters,TopDonorsByDonorProfileQueryVersion2>, IAdditionalProfileMembersInformation
    {
        /// <summary>
        /// Collects every failing check rather than stopping at the first. The number check applies
        /// in both modes, so a percentage of 0 is rejected too.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var r = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Parameters.ShowTopChoice))
                r.AddResult("ShowTopChoice", "Please indicate whether to select Top Number of Donors or Top Percentage.");
            if (Parameters.ShowTopNumber < 1)
                r.AddResult("ShowTopNumber", "The Number of donors to show indicated is less than one.  Please provide a value of at least 1.");

            return r;
        }

        public override List<TopDonorsByDonorProfileQueryVersion2> Run(Parameters parameters)
        {
            // The custom filters are assigned after CopyProperties, so these two values are the
            // ones sent to the API whatever the copy set.
            var apiParameters = new JalmeVo.APIs.Reports.Development.TopDonorsByDonorProfileReport.Parameters();
            apiParameters.CopyProperties(parameters);
            apiParameters.DonorProfileFilter = BuildCustomFilterForPrimary();
            apiParameters.DonationFilter = BuildCustomFilterForSecondary();

            var list = JalmeVo.APIs.Reports.Development.TopDonorsByDonorProfileReport.Run(apiParameters);
            // DateTime.MinValue is treated as "no date". Nulling it on the caller's object means
            // the date strings and BuildFilterDescription below both see it as missing.
            if (parameters.DonatedOnBeginDate == DateTime.MinValue)
                parameters.DonatedOnBeginDate = null;
            var begin_date = parameters.DonatedOnBeginDate ?? DateTime.MinValue;
            var sBeginDate = parameters.DonatedOnBeginDate.ToProperString();
            if (parameters.DonatedOnEndDate == DateTime.MinValue)
                parameters.DonatedOnEndDate = null;
            var end_date = parameters.DonatedOnEndDate ?? DateTime.MinValue;
            var sEndDate = parameters.DonatedOnEndDate.ToProperString();
            var description = BuildFilterDescription(parameters);
            // Looks up the display text for SortByChoice by matching pick-list values. With no
            // match the lookup yields null.
            var topSortingList = new TopDonorsChoicePickList().GetItems();
            var topSortingSelectedItem = topSortingList.Where(x => x.Value == parameters.SortByChoice).FirstOrDefault();
            // Placeholder {3} comes before {2}, giving for example "Show Top 10% By Person by
            // <choice text>". Text is read from the pick-list match; with no match it is left
            // empty.
            var showing = string.Format("Show Top {0}{1} {3} by {2}", parameters.ShowTopNumber, (parameters.ShowTopChoice == "Percentage" ? "%" : ""), topSortingSelectedItem?.Text, "By Person");
            var llist = new List<TopDonorsByDonorProfileQueryVersion2>();

            foreach (var r in list)
            {
                // Null collections become empty lists, so the sums, counts and orderings below
                // never see null.
                var don_range = r.DonationsInDateRange ?? new List<ForCounting>();
                var don_life = r.DonationsLifetime ?? new List<ForCounting>();

                // Sums over the nullable projection, so an empty list gives 0.
                var amt_life = don_life.Select(x => (decimal?)x.Amount).Sum() ?? 0;
                var matched_life = don_life.Select(x => (decimal?)x.MatchedAmount).Sum() ?? 0;
                var resp_life = amt_life + matched_life;
                // The average uses donated amounts only, without matches, and is 0 when there are
                // no gifts. Example: three gifts totalling 300 give 100.
                var ave_life = don_life.Count == 0 ? 0 : amt_life / don_life.Count;
                // Paid is the sum of every payment recorded against each donation, pledge or not.
                var paid_life = don_life.Sum(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount ?? 0).Sum());
                // Only the types "Completed Pledge" and "Open Pledge" count as pledges. Their
                // payments and amounts give the remaining balance as amount minus paid.
                var paid_pledge_life = don_life.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge")
                    .Sum(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount ?? 0).Sum());
                var amt_pledge_life = don_life.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge")
                    .Select(x => (decimal?)x.Amount ?? 0).Sum();

                // Same measures as the lifetime block, but over the donations returned for the
                // date range.
                var amt_range = don_range.Select(x => (decimal?)x.Amount).Sum() ?? 0;
                var matched_range = don_range.Select(x => (decimal?)x.MatchedAmount).Sum() ?? 0;
                var resp_range = amt_range + matched_range;
                var ave_range = don_range.Count == 0 ? 0 : amt_range / don_range.Count;
                var paid_range = don_range.Sum(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount ?? 0).Sum());
                var paid_pledge_range = don_range.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge")
                    .Sum(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount ?? 0).Sum());
                var amt_pledge_range = don_range.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge")
                    .Select(x => (decimal?)x.Amount ?? 0).Sum();

                // On a tie in amount the stable sort keeps the earlier item. An empty list yields
                // a default ForCounting, so the row gets its default amount and date.
                var biggest_range = don_range.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();
                var biggest_life = don_life.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();
                // The last gift is the final element after an ascending sort on DonatedOn, and the
                // first gift is the leading one.
                var last_gift = don_life.OrderBy(x => x.DonatedOn).LastOrDefault() ?? new ForCounting();
                var first_gift = don_life.OrderBy(x => x.DonatedOn).FirstOrDefault() ?? new ForCounting();

                // Only the two CSV strings leave the loop. The numeric values hold just the
                // current period.
                var amt_year = 0M;
                var don_year = 0;
                var amt_year_forcsv = "";
                var don_year_forcsv = "";
                // One period per difference in calendar years between end and begin. A begin in
                // year Y and an end in year Y+3 give three periods. A missing end date makes the
                // difference negative, which Math.Max turns into no periods. A missing begin date
                // also gives no periods.
                var x_years = Enumerable.Range(0, parameters.DonatedOnBeginDate == null ? 0 : Math.Max(0, end_date.Year - begin_date.Year));
                // Keep their default values when no periods are produced.
                var year_begin = new DateTime();
                var year_end = new DateTime();

                foreach (var yearIndex in x_years)
                {
                    // Each period starts on the begin date moved forward yearIndex years and ends
                    // the day before the next anniversary. A begin on day D of year Y gives a
                    // first period from D in Y to the day before D in Y+1.
                    year_begin = begin_date.AddYears(yearIndex);
                    year_end = begin_date.AddYears(yearIndex + 1).AddDays(-1);
                    // DonatedOn is converted to DateTime for the comparison, and both ends of the
                    // period are inclusive. Only date-range donations are counted.
                    amt_year = don_range.Where(x => Convert.ToDateTime(x.DonatedOn) >= year_begin && Convert.ToDateTime(x.DonatedOn) <= year_end).Select(x => (decimal?)x.Amount).Sum() ?? 0;
                    don_year = don_range.Where(x => Convert.ToDateTime(x.DonatedOn) >= year_begin && Convert.ToDateTime(x.DonatedOn) <= year_end).Count();
                    // Appends one "YEAR n: start - end (amount)" entry, with "; " before every
                    // entry after the first. Example: "YEAR 1: ... (amount); YEAR 2: ...
                    // (amount)".
                    amt_year_forcsv += $"{(yearIndex > 0 ? "; " : "")}YEAR {(yearIndex + 1)}: {year_begin.ToShortDateString()} - {year_end.ToShortDateString()} ({amt_year.ToMoneyString()})";
                    don_year_forcsv += $"{(yearIndex > 0 ? "; " : "")}YEAR {(yearIndex + 1)}: {year_begin.ToShortDateString()} - {year_end.ToShortDateString()} ({don_year})";
                }

                // Pledge remaining values are computed inline as pledged amount minus payments
                // against pledges. Members are ordered by last name, first name and company, and a
                // member without a last name is shown by company. Notes are listed newest first as
                // "date:type:text", with the date shown in the client timezone in short form.
                var newModel = new TopDonorsByDonorProfileQueryVersion2
                {
                    DonorProfileID = r.DonorProfileID,
                    DonorProfileGivingName = r.DonorProfileGivingName,
                    DonorProfileGreeting = r.DonorProfileGreeting,
                    DonorType = r.DonorType,
                    AmountDonatedInDateRange = amt_range,
                    AmountDonatedEachYearInDateRange = amt_year_forcsv,
                    AmountMatchedInDateRange = matched_range,
                    AmountPaidInDateRange = paid_range,
                    AmountResponsibleInDateRange = resp_range,
                    AverageDonationInDateRange = ave_range,
                    NumberOfDonationsInDateRange = don_range.Count,
                    NumberOfDonationsEachYearInDateRange = don_year_forcsv,
                    PledgeAmountPaidInDateRange = paid_pledge_range,
                    PledgeAmountRemainingInDateRange = amt_pledge_range - paid_pledge_range,
                    AmountDonatedLifetime = amt_life,
                    AmountMatchedLifetime = matched_life,
                    AmountPaidLifetime = paid_life,
                    AmountResponsibleLifetime = resp_life,
                    AverageDonationLifetime = ave_life,
                    PledgeAmountPaidLifetime = paid_pledge_life,
                    PledgeAmountRemainingLifetime = amt_pledge_life - paid_pledge_life,
                    LargestDonationInDateRange = biggest_range.Amount,
                    DateOfLargestDonationInDateRange = biggest_range.DonatedOn,
                    LargestDonationLifetime = biggest_life.Amount,
                    DateOfLargestDonationLifetime = biggest_life.DonatedOn,
                    FirstGiftAmount = first_gift.Amount,
                    FirstGiftDate = first_gift.DonatedOn,
                    LastGiftAmount = last_gift.Amount,
                    LastGiftDate = last_gift.DonatedOn,
                    NumberOfDonationsLifetime = don_life.Count,
                    FilterDescription = description,
                    ShowingDescription = showing,
                    MembersInDonorProfile = r.Members != null ? string.Join(", ",
                        (from x in r.Members
                         orderby x.Lastname, x.Firstname, x.Company
                         select string.IsNullOrEmpty(x.Lastname) ? x.Company : $"{x.Firstname} {x.Lastname}")) : null,
                    DonorProfileNotes = r.DonorProfileNotes != null ? string.Join("; ",
                        (from x in r.DonorProfileNotes orderby x.DateUtc descending select $"{x.DateUtc.NormalizeToClientTimezone():d}:{x.NoteType}:{x.NoteText}")) : null,
                    MetaDatas = r.MetaDatas == null ? null : r.MetaDatas.Select(x => new MetaDataValue
                    {
                        Key = x.Key,
                        Value = x.TextValue,
                        Type = x.Type
                    }).ToList(),
                };

                if (parameters.LoadAdditionalData)
                {
                    if (r.DonorProfileAddress != null && !string.IsNullOrEmpty(r.DonorProfileAddress.AddressLine1))
                    {
                        var addr = r.DonorProfileAddress;
                        newModel.DonorProfileDefaultAddressLine1 = addr.AddressLine1;
                        newModel.DonorProfileDefaultAddressLine2 = addr.AddressLine2;
                        newModel.DonorProfileDefaultAddressCity = addr.City;
                        newModel.DonorProfileDefaultAddressRegion = addr.Region;
                        newModel.DonorProfileDefaultAddressPostalCode = addr.PostalCode;
                        newModel.DonorProfileDefaultAddress = addr.ToSingleLine();
                    }
                    if (r.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(r.DonorProfileEmailAddress.EmailAddress))
                    {
                        newModel.DonorProfileDefaultEmailAddress = r.DonorProfileEmailAddress.EmailAddress;
                    }
                    if (r.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(r.DonorProfilePhoneNumber.PhoneNumber))
                    {
                        newModel.DonorProfileDefaultPhoneNumber = r.DonorProfilePhoneNumber.ToSingleLine();
                    }
                    // Passes the finished row and the profile's members to InfoHelper for the
                    // extra member-based fields.
                    InfoHelper.ApplyAdditionalInfo<TopDonorsByDonorProfileQueryVersion2>(newModel, r.Members);
                }

                // Every ranking measure comes from the date range, not the lifetime. An
                // unrecognised choice leaves RankingAmount at 0, so the row is excluded below. The
                // donation count is stored as a decimal.
                switch (parameters.SortByChoice)
                {
                    case "TopAmountDonated":
                        newModel.RankingAmount = amt_range;
                        break;
                    case "TopAmountMatched":
                        newModel.RankingAmount = matched_range;
                        break;
                    case "TopAmountPledged":
                        newModel.RankingAmount = amt_pledge_range;
                        break;
                    case "TopAverageDonation":
                        newModel.RankingAmount = ave_range;
                        break;
                    case "TopNumberOfDonations":
                        newModel.RankingAmount = newModel.NumberOfDonationsInDateRange;
                        break;
                    case "TopResponsibleAmount":
                        newModel.RankingAmount = resp_range;
                        break;
                    case "TopAmountPaid":
                        newModel.RankingAmount = paid_range;
                        break;
                }

                // Excluded rows still take part in ranking and in the cut-off count. They are
                // dropped only in the final query.
                newModel.Exclude = newModel.RankingAmount == 0M;

                llist.Add(newModel);
            }

            var r_rank = 1;
            var r_maxIndex = -1;
            var r_currentCount = 0;
            var topNumber = parameters.ShowTopNumber;
            if (parameters.ShowTopChoice == "Percentage")
            {
                // Percentage mode truncates toward zero and uses all rows, excluded ones included.
                // Example: 45 rows at 10% give 4.5, which becomes 4.
                topNumber = (int)(llist.Count * ((decimal)parameters.ShowTopNumber / 100m));
            }
            // Rows with equal RankingAmount fall into one group, and groups come out highest
            // first.
            var r_list = from x in llist
                         orderby x.RankingAmount descending
                         group x by x.RankingAmount into grp
                         select grp;

            foreach (var r_item in r_list)
            {
                // Dense ranking: every row in a group shares one rank, and the next group's rank
                // is one higher. Example: amounts 500, 500 and 300 rank 1, 1 and 2.
                foreach (var r_item2 in r_item)
                    r_item2.Rank = r_rank;

                r_rank += 1;
                r_currentCount += r_item.Count();
                // The cut-off is the running row count at the first group that reaches topNumber,
                // so ties at the boundary are kept whole. Example: topNumber 2 with groups of
                // sizes 1 and 2 gives 3. A topNumber of 0 cuts at the first group's size.
                if (r_currentCount >= topNumber && r_maxIndex == -1)
                {
                    r_maxIndex = r_currentCount;
                }
            }

            // When specific profiles are selected, the top limit is lifted to the full row count.
            if (SelectedIDs != null && SelectedIDs.Count > 0)
                r_maxIndex = r_currentCount;

            // Covers a topNumber larger than the number of rows, in which case every row is kept.
            if (r_maxIndex < 0)
            {
                r_maxIndex = r_currentCount;
            }

            // The selection filter runs after ranking, so selected rows keep the ranks they earned
            // among all rows.
            if (SelectedIDs != null && SelectedIDs.Count > 0)
                llist = (from x in llist where SelectedIDs.Contains(x.DonorProfileID) select x).ToList();
            // The result is ordered by rank then giving name. Take applies the cut-off to the rows
            // left once excluded ones are removed.
            var r2 = (from x in llist where x.Exclude == false orderby x.Rank, x.DonorProfileGivingName select x).Take(r_maxIndex).ToList();

            return r2;
        }

        /// <summary>
        /// Describes the active criteria by passing the date, fund, campaign, appeal and type
        /// choices and both labelled filter pairs to FilterDescriptionHelper, joined by ", ". Run
        /// calls it after the MinValue dates are nulled.
        /// </summary>
        private string BuildFilterDescription(Parameters parameters)
        {
            var criteria = FilterDescriptionHelper.GetAllParts(
                   parameters.FundID
                   , parameters.CampaignID
                   , parameters.AppealID
                   , parameters.InKindChoice
                   , parameters.AnonymousDonationChoice
                   , parameters.DonationType
                   , parameters.CreditType
                   , parameters.DonatedOnBeginDate
                   , parameters.DonatedOnEndDate
                   , "Donor Profile", PrimaryCustomFilter, PrimarySystemFilter
                   , "Donation", SecondaryCustomFilter, SecondarySystemFilter
            );

            var strCriteria = string.Join(", ", criteria);
            return strCriteria;
        }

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
        public string DonorProfileDefaultPhoneNumber { get; set; }
        public string DonorProfileNotes { get; set; }
        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }

        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        /// <summary>
        /// Holds the measure SortByChoice picked for this row; Run groups, ranks and cuts on it.
        /// </summary>
        [DoNotExport]
        public decimal RankingAmount { get; set; }
        [DoNotExport]
        public bool Exclude { get; set; }
        public string FilterDescription { get; set; }
        [DoNotExport]
        public string ShowingDescription { get; set; }
        /// <summary>
        /// Dense rank from Run, where 1 is the highest RankingAmount and tied rows share a value.
        /// </summary>
        public int Rank { get; set; }
        // --------------------------
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// Per-year donation counts in the "YEAR n: start - end (count)" form, joined by "; ". It
        /// is empty when no periods apply.
        /// </summary>
        public string NumberOfDonationsEachYearInDateRange { get; set; }
        [IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }
        /// <summary>
        /// Per-year donated amounts in the same form as the count string, formatted with
        /// ToMoneyString.
        /// </summary>
        public string AmountDonatedEachYearInDateRange { get; set; }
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
        // -------------------------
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
        // -------------------------
        [IsMoney]
        public decimal LargestDonationInDateRange { get; set; }
        /// <summary>
        /// Copied from the donation's DonatedOn as text, not parsed.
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

        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }


        /// <summary>
        /// Input criteria for ValidateParameters and Run. Run copies them by property into the API
        /// parameters and may overwrite the two dates with null.
        /// </summary>
        public class Parameters
        {
            public Guid? CampaignID { get; set; }
            public Guid? AppealID { get; set; }
            public Guid? FundID { get; set; }
            public string DonationType { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            /// <summary>
            /// A value of DateTime.MinValue is treated the same as null.
            /// </summary>
            public DateTime? DonatedOnBeginDate { get; set; }
            public DateTime? DonatedOnEndDate { get; set; }
            /// <summary>
            /// "Percentage" switches ShowTopNumber to percent mode. Any other non-empty value
            /// counts rows.
            /// </summary>
            public string ShowTopChoice { get; set; }
            public int ShowTopNumber { get; set; }
            /// <summary>
            /// Matched both against the pick-list values, for display text, and against the ranking
            /// cases in Run.
            /// </summary>
            public string SortByChoice { get; set; }
            public string CreditType { get; set; }

            public Guid SuperTermID { get; set; }
            public QueryModifier Modifier { get; set; }
            /// <summary>
            /// Turns on copying of the address, email and phone fields and the InfoHelper step.
            /// </summary>
            public bool LoadAdditionalData { get; set; }
        }
    }
}
