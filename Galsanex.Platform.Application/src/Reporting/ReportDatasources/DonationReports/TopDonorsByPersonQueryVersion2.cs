/*
 * Builds a ranked list of top donors, one row per person, for a donation report. Run passes the
 * parameters and the base class's primary and secondary custom filters to TopDonorsByPersonReport.
 * It then turns each returned donor's lifetime and date-range donations into totals, averages,
 * pledge balances, and first, last and largest gifts. Each row gets a ranking amount chosen by
 * SortByChoice. Rows are dense-ranked by that amount, and a cutoff is taken from ShowTopNumber as
 * either a count or a percentage. The class is both the datasource and its own row type, so each
 * instance holds one donor's figures plus the shared filter and showing descriptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Basic = JalmeVo.Modules.People.Addresses.Basic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    public class TopDonorsByPersonQueryVersion2 : GalsanexReportDatasourceBase<TopDonorsByPersonQueryVersion2.Parameters, TopDonorsByPersonQueryVersion2>
    {
        /// <summary>
        /// Rejects a missing ShowTopChoice and a ShowTopNumber below 1, recording each failure
        /// under its parameter's name. Both checks always run, so both messages can come back
        /// together. SortByChoice is not checked here; Run handles a value it does not know by
        /// leaving every row's ranking amount at zero.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection coll = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Parameters.ShowTopChoice))
                coll.AddResult("ShowTopChoice", "Please indicate whether to select Top Number of Donors or Top Percentage.");
            if(Parameters.ShowTopNumber<1)
                coll.AddResult("ShowTopNumber", "The Number of donors to show indicated is less than one.  Please provide a value of at least 1.");
            return coll;
        }

        /// <summary>
        /// Runs the underlying report, builds one row per returned donor, ranks the rows, and
        /// returns at most the cutoff number of rows that are not excluded. Dates holding
        /// DateTime.MinValue are set to null on the passed-in object itself, so the caller sees
        /// that change too.
        /// </summary>
        public override List<TopDonorsByPersonQueryVersion2> Run(Parameters parameters)
        {
            // A date left at DateTime.MinValue counts as not given. Clearing it before
            // CopyProperties means the report and the filter description both see null rather than
            // the minimum date.
            if (parameters.DonatedOnBeginDate == DateTime.MinValue) parameters.DonatedOnBeginDate = null;
            string fromDateDisplay = parameters.DonatedOnBeginDate.ToProperString();
            if (parameters.DonatedOnEndDate == DateTime.MinValue) parameters.DonatedOnEndDate = null;
            string toDateDisplay = parameters.DonatedOnEndDate.ToProperString();
            JalmeVo.APIs.Reports.Development.TopDonorsByPersonReport.Parameters p8 = new TopDonorsByPersonReport.Parameters();
            // Copies the caller's parameters onto the report's own parameter type, then sets its
            // PersonFilter and DonationFilter from the base class's primary and secondary filter
            // builders.
            p8.CopyProperties(parameters);
            p8.PersonFilter = BuildCustomFilterForPrimary();
            p8.DonationFilter = BuildCustomFilterForSecondary();
            var reportResults = JalmeVo.APIs.Reports.Development.TopDonorsByPersonReport.Run(p8);
            

            string filterDescription = BuildFilterDescription(parameters);
            // When SortByChoice matches no pick list value, pickListItem is null and the pick list
            // text below is left empty.
            var pickListItem = new TopDonorsChoicePickList().GetItems(null).Where(x => x.Value == parameters.SortByChoice).FirstOrDefault();
            // Example: ShowTopNumber 10 with ShowTopChoice "Percentage" gives "Show Top 10% By
            // Person by " followed by the pick list text; any other choice drops the percent sign.
            string showingDescription = $"Show Top {parameters.ShowTopNumber}{(parameters.ShowTopChoice == "Percentage" ? "%" : "")} {"By Person"} by {pickListItem?.Text}";

            var datasource = new List<TopDonorsByPersonQueryVersion2>();
            foreach (var result in reportResults)
            {
                // A donor whose list is null in either span gets an empty list, so its count is 0
                // and the averages below take the zero branch instead of dividing by zero.
                var donationsInDateRange = result.DonationsInDateRange??new List<JalmeVo.Modules.Development.Donations.ForCounting>();
                var donationsLifetime = result.DonationsLifetime ?? new List<JalmeVo.Modules.Development.Donations.ForCounting>();
         
                //Lifetime stats (All donations in $SCHOOL$, not just for the campaign in the filter.
                var amountDonatedLifetime = donationsLifetime.Select(x => (decimal?)x.Amount).Sum().GetValueOrDefault();
                // Each total casts amounts to decimal?, so Sum skips null values and gives 0 on an
                // empty list; GetValueOrDefault then hands back a plain decimal.
                var amountMatchedLifetime = donationsLifetime.Select(x => (decimal?)x.MatchedAmount).Sum().GetValueOrDefault();
                // The responsible amount is the donor's own gifts plus matched gifts, while the
                // average on the next line divides only the donor's own amount by the number of
                // donations.
                var amountResponsibleLifetime = amountDonatedLifetime + amountMatchedLifetime;
                var averageDonationLifetime = donationsLifetime.Count == 0 ? 0.00M : amountDonatedLifetime / donationsLifetime.Count;
                // Paid is summed per donation over its PaymentsAgainst and then across donations,
                // so a donation with no payments adds 0.
                var amountPaidLifetime = donationsLifetime.Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum().GetValueOrDefault()).Sum();
                // Only donations whose Type is exactly "Completed Pledge" or "Open Pledge" count
                // as pledges. The remaining figure on the next line is the full pledged amount;
                // the paid part is subtracted when the row is built, so 1,000 pledged with 400
                // paid shows 600 remaining.
                var pledgeAmountPaidLifetime = donationsLifetime.Where(x => x.Type=="Completed Pledge" || x.Type=="Open Pledge").Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum().GetValueOrDefault()).Sum();
                var pledgeAmountRemainingLifetime = donationsLifetime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => (decimal?)x.Amount).Sum().GetValueOrDefault();
               
                // The same figures again, over only the donations the report returned for the date
                // range.
                var amountDonatedInDateRange = donationsInDateRange.Select(x => (decimal?)x.Amount).Sum().GetValueOrDefault();
                var amountMatchedInDateRange = donationsInDateRange.Select(x => (decimal?)x.MatchedAmount).Sum().GetValueOrDefault();
                var amountResponsibleInDateRange = amountDonatedInDateRange + amountMatchedInDateRange;
                var averageDonationInDateRange = donationsInDateRange.Count == 0 ? 0.00M : amountDonatedInDateRange / donationsInDateRange.Count;
                var amountPaidInDateRange = donationsInDateRange.Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum().GetValueOrDefault()).Sum();
                var pledgeAmountPaidInDateRange = donationsInDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum().GetValueOrDefault()).Sum();
                var pledgeAmountRemainingInDateRange = donationsInDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => (decimal?)x.Amount).Sum().GetValueOrDefault();
               
                // The largest gift is the highest Amount; on a tie it is the earlier item in the
                // list, because OrderByDescending keeps input order for equal keys. With no
                // donations a new ForCounting is used, so the row takes that object's Amount and
                // DonatedOn instead of failing on null.
                var largestDonationInDateRange = donationsInDateRange.OrderByDescending(x=>x.Amount).FirstOrDefault()??new JalmeVo.Modules.Development.Donations.ForCounting();
                var largestDonationLifetime = donationsLifetime.OrderByDescending(x=>x.Amount).FirstOrDefault()??new JalmeVo.Modules.Development.Donations.ForCounting();
                // First and last gifts come from the lifetime list ordered by DonatedOn, not from
                // the date-range list. For equal dates list order is kept, so the last of the tied
                // items is the last gift and the first of them is the first gift.
                var lastDonation = donationsLifetime.OrderBy(x=>x.DonatedOn).LastOrDefault()??new JalmeVo.Modules.Development.Donations.ForCounting();
                var firstDonation = donationsLifetime.OrderBy(x=>x.DonatedOn).FirstOrDefault()??new JalmeVo.Modules.Development.Donations.ForCounting();
                // Both pledge-remaining fields subtract the pledge payments from the pledged total
                // here, unlike the local variables computed above.
                var dataRow = new TopDonorsByPersonQueryVersion2
                {
                    PersonID = result.DonorID,
                    DonorFirstname = result.Firstname,
                    DonorLastname = result.Lastname,
                    DonorCompany = result.Company,
                    AmountDonatedInDateRange = amountDonatedInDateRange,
                    AmountMatchedInDateRange = amountMatchedInDateRange,
                    AmountPaidInDateRange = amountPaidInDateRange,
                    AmountResponsibleInDateRange = amountResponsibleInDateRange,
                    AverageDonationInDateRange = averageDonationInDateRange,
                    NumberOfDonationsInDateRange = donationsInDateRange.Count,
                    PledgeAmountPaidInDateRange = pledgeAmountPaidInDateRange,
                    PledgeAmountRemainingInDateRange = pledgeAmountRemainingInDateRange-pledgeAmountPaidInDateRange,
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
                    FirstGiftAmount = firstDonation.Amount,
                    FirstGiftDate = firstDonation.DonatedOn,
                    LastGiftAmount = lastDonation.Amount,
                    LastGiftDate = lastDonation.DonatedOn,
                    NumberOfDonationsLifetime = donationsLifetime.Count,
                    FilterDescription = filterDescription,
                    ShowingDescription = showingDescription,

                };
                // Contact, enrollment and alumni details are copied only when LoadAdditionalData
                // is true; otherwise those columns stay null.
                if (parameters.LoadAdditionalData == true)
                {
                    // An address with an empty first line is skipped entirely, so none of its
                    // parts, the greeting included, are filled in.
                    if (result.Address != null && !string.IsNullOrEmpty(result.Address.AddressLine1))
                    {
                        var address = result.Address;
                        dataRow.DonorAddressGreeting = address.Greeting;
                        dataRow.DonorAddressLine1 = address.AddressLine1;
                        dataRow.DonorAddressLine2 = address.AddressLine2;
                        dataRow.DonorAddressCity = address.City;
                        dataRow.DonorAddressRegion = address.Region;
                        dataRow.DonorAddressPostalCode = address.PostalCode;
                        dataRow.DonorAddressCountry = address.CountryCode;
                        dataRow.DonorFullAddress = address.ToSingleLine();
                    }
                    if (result.CurrentlyEnrolledPrograms != null)
                        dataRow.CurrentlyEnrolledPrograms = string.Join(",", result.CurrentlyEnrolledPrograms);
                    if (result.CurrentProgramsOfWards != null)
                        dataRow.CurrentProgramsOfWards = string.Join(",", result.CurrentProgramsOfWards);
                    if (result.TermsAndProgramsEnrolled != null)
                        dataRow.TermsAndProgramsEnrolled = string.Join(",", result.TermsAndProgramsEnrolled);
                    if (result.EmailAddress != null && !String.IsNullOrEmpty(result.EmailAddress.EmailAddress))
                        dataRow.DonorEmailAddress = result.EmailAddress.EmailAddress;
                    if (result.PhoneNumber != null && !String.IsNullOrEmpty(result.PhoneNumber.PhoneNumber))
                        dataRow.DonorPhone = result.PhoneNumber.ToSingleLine();
                    // Tags and roles are sorted and joined with semicolons, while the program
                    // lists above are joined with commas in the order given.
                    if(result.Tags!=null && result.Tags.Count>0)
                        dataRow.DonorTags = string.Join(";", result.Tags.OrderBy(x => x));
                    if(result.Roles!=null && result.Roles.Count>0)
                        dataRow.DonorRoles = string.Join(";", result.Roles.OrderBy(x => x));
                    dataRow.ClassOf = result.ClassOf;
                    dataRow.AdmissionRecordGraduationDate = result.AdmissionRecordGraduationDate;
                    dataRow.AlumnusRecordGraduationDate= result.AlumnusRecordGraduationDate;
                }
                

                // Picks the amount the donor is ranked by, always from the date-range figures.
                // TopAmountPledged uses the pledged total before payments are subtracted. Any
                // other SortByChoice leaves RankingAmount at 0, which marks the row excluded.
                if (parameters.SortByChoice == "TopAmountDonated") dataRow.RankingAmount = amountDonatedInDateRange;
                else if (parameters.SortByChoice == "TopAmountMatched") dataRow.RankingAmount = amountMatchedInDateRange;
                else if (parameters.SortByChoice == "TopAmountPledged") dataRow.RankingAmount = pledgeAmountRemainingInDateRange;
                else if (parameters.SortByChoice == "TopAverageDonation") dataRow.RankingAmount = averageDonationInDateRange;
                else if (parameters.SortByChoice == "TopNumberOfDonations") dataRow.RankingAmount = dataRow.NumberOfDonationsInDateRange;
                else if (parameters.SortByChoice == "TopResponsibleAmount") dataRow.RankingAmount = amountResponsibleInDateRange;
                else if (parameters.SortByChoice == "TopAmountPaid") dataRow.RankingAmount = amountPaidInDateRange;

                // Rows with a ranking amount of 0 still take part in ranking and in the cutoff
                // count below; they are dropped only when the result is taken.
                dataRow.Exclude = dataRow.RankingAmount == 0;

                datasource.Add(dataRow);
            }
            // r is the rank given to the current tie group. topTo is the number of rows to return
            // once found, and stays at -1 until then. counting is the number of rows in the groups
            // seen so far.
            int r = 1;
            int topTo = -1;
            int counting = 0;

            int topAmount = parameters.ShowTopNumber;
            if (parameters.ShowTopChoice == "Percentage")
            {
                // Percentage mode takes that share of all rows and truncates it, so 7 rows at 50%
                // gives 3.5, which becomes 3. A share below one row gives 0, which the first group
                // already meets.
                topAmount = (int)(datasource.Count * (parameters.ShowTopNumber/new decimal(100.0)));
            }

            // Dense ranking: every row in a group of equal amounts shares one rank, and the next
            // group gets the next integer, so amounts 500, 500, 300 rank 1, 1, 2. The cutoff is
            // the first running count that reaches topAmount, so a tie is never split: a top 2
            // over 500, 300, 300, 100 gives topTo 3.
            foreach (var grp in datasource
                .OrderByDescending(x => x.RankingAmount)
                .GroupBy(x => x.RankingAmount))
            {
                foreach (var line in grp)
                {
                    line.Rank = r;
                }
                r++;
                counting += grp.Count();
                if (counting >= topAmount && topTo==-1)
                {
                    topTo = counting;
                }
            }
            // When topAmount is larger than the number of rows, no group reaches it, so all rows
            // are kept.
            if (topTo < 0)
            {
                topTo = counting;
            }
            //decide which to exclude after ranking.  This puts people with no amount, but in the tier
            //at the bottom of the list.
            if (SelectedIDs != null && SelectedIDs.Count > 0)
                datasource = datasource.Where(x => SelectedIDs.Contains(x.PersonID)).ToList();
            // The final order is by rank, then last name, then first name. Take counts rows only
            // after excluded and unselected rows are removed, so when the selection drops rows
            // ranked above the cutoff, lower-ranked rows can move into the returned set.
            var ret = datasource
                .Where(x=>x.Exclude == false)
                .OrderBy(x => x.Rank)
                .ThenBy(x => x.DonorLastname)
                .ThenBy(x => x.DonorFirstname)
                .Take(topTo).ToList();

            return ret;
        }
        /// <summary>
        /// Joins the parts from FilterDescriptionHelper with commas, passing the donation
        /// parameters along with the primary filters labelled "Person" and the secondary filters
        /// labelled "Donation".
        /// </summary>
        private string BuildFilterDescription(Parameters parameters)
        {
            var partsList = FilterDescriptionHelper.GetAllParts(
                  parameters.FundID,
                  parameters.CampaignID,
                  parameters.AppealID,
                  parameters.InKindChoice,
                  parameters.AnonymousDonationChoice,
                  parameters.DonationType,
                  parameters.CreditType,
                  parameters.DonatedOnBeginDate,
                  parameters.DonatedOnEndDate,
                  "Person",
                  PrimaryCustomFilter,
                  PrimarySystemFilter,
                  "Donation",
                  SecondaryCustomFilter,
                  SecondarySystemFilter
                  );
            string ret = string.Join(", ", partsList);
            return ret;
        }

        public Guid PersonID { get;  set; }
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorAddressGreeting { get; set; }
        /// <summary>
        /// Filled from the address's ToSingleLine, only when additional data is loaded and the
        /// address has a first line.
        /// </summary>
        public string DonorFullAddress { get; set; }
        public string DonorAddressLine1 { get; set; }
        public string DonorAddressLine2 { get; set; }
        public string DonorAddressCity { get; set; }
        public string DonorAddressRegion { get; set; }
        public string DonorAddressPostalCode { get; set; }
        public string DonorAddressCountry { get; set; }
        public string DonorEmailAddress { get; set; }
        public string DonorPhone { get; set; }
        public string DonorCompany { get; set; }
        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }
        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        /// <summary>
        /// Working value set by Run from SortByChoice; Rank and Exclude are both derived from it.
        /// </summary>
        [DoNotExport]
        public decimal RankingAmount { get;  set; }
        /// <summary>
        /// True when RankingAmount is 0; such rows are ranked and counted but removed before Run
        /// returns.
        /// </summary>
        [DoNotExport]
        public bool Exclude { get; set; }
        /// <summary>
        /// Built once per run, so every row of one result holds the same text.
        /// </summary>
        public string FilterDescription { get;  set; }
        [DoNotExport]
        public string ShowingDescription { get; set; }
        /// <summary>
        /// Dense rank starting at 1, shared by all rows with the same RankingAmount.
        /// </summary>
        public int Rank { get; set; }
        public int NumberOfDonationsInDateRange { get;  set; }
        [IsMoney]
        public decimal AmountDonatedInDateRange { get;  set; }
        [IsMoney]
        public decimal AverageDonationInDateRange { get;  set; }
        [IsMoney]
        public decimal AmountPaidInDateRange { get;  set; }
        [IsMoney]
        public decimal PledgeAmountPaidInDateRange { get;  set; }
        /// <summary>
        /// The pledged amount in the date range minus the payments made against those pledges.
        /// </summary>
        [IsMoney]
        public decimal PledgeAmountRemainingInDateRange { get;  set; }
        [IsMoney]
        public decimal AmountMatchedInDateRange { get;  set; }
        [IsMoney]
        public decimal AmountResponsibleInDateRange { get;  set; }
        public int NumberOfDonationsLifetime { get;  set; }
        [IsMoney]
        public decimal AmountDonatedLifetime { get;  set; }
        [IsMoney]
        public decimal AverageDonationLifetime { get;  set; }
        [IsMoney]
        public decimal AmountPaidLifetime { get;  set; }
        [IsMoney]
        public decimal PledgeAmountPaidLifetime { get;  set; }
        /// <summary>
        /// The lifetime pledged amount minus the payments made against those pledges.
        /// </summary>
        [IsMoney]
        public decimal PledgeAmountRemainingLifetime { get;  set; }
        [IsMoney]
        public decimal AmountMatchedLifetime { get;  set; }
        [IsMoney]
        public decimal AmountResponsibleLifetime { get;  set; }
        [IsMoney]
        public decimal LargestDonationInDateRange { get;  set; }
        public string DateOfLargestDonationInDateRange { get;  set; }
        [IsMoney]
        public decimal LargestDonationLifetime { get;  set; }
        public string DateOfLargestDonationLifetime { get;  set; }
        [IsMoney]
        public decimal LastGiftAmount { get;  set; }
        /// <summary>
        /// Taken from the latest lifetime donation by DonatedOn, even when a date range is given.
        /// </summary>
        public string LastGiftDate { get;  set; }
        [IsMoney]
        public decimal FirstGiftAmount { get;  set; }
        public string FirstGiftDate { get;  set; }
        /// <summary>
        /// Input selections. Run copies them onto the report's parameters with CopyProperties, and
        /// also reads ShowTopChoice ("Percentage" for a share, anything else for a count),
        /// ShowTopNumber, SortByChoice and LoadAdditionalData itself.
        /// </summary>
        public class Parameters
        {
            public Guid? CampaignID { get;  set; }
            public Guid? AppealID { get;  set; }
            public Guid? FundID { get;  set; }
            public string DonationType { get;  set; }
            public string InKindChoice { get;  set; }
            public string AnonymousDonationChoice { get;  set; }
            /// <summary>
            /// Run replaces DateTime.MinValue with null here, and does the same for the end date.
            /// </summary>
            public DateTime? DonatedOnBeginDate { get;  set; }
            public DateTime? DonatedOnEndDate { get;  set; }
            public string ShowTopChoice { get;  set; }
            public int ShowTopNumber { get;  set; }
            public string SortByChoice { get;  set; }
            public string CreditType { get;  set; }
            public Guid SuperTermID { get;  set; }
            public QueryModifier Modifier { get; set; }
            public bool LoadAdditionalData { get; set; }
        }
    }
}
