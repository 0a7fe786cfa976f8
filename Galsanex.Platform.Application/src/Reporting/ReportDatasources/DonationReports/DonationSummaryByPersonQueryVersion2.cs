/*
 * Turns the donor rows returned by DonationSummaryByPersonReport into flat, per-donor summary rows
 * for a report view. Run copies the incoming parameters, adds the person and donation filters and
 * the selected IDs held by the base class, and runs the report. For each donor with at least one
 * donation in the date range, it then computes date-range and lifetime totals, averages, pledge
 * balances and the first, last and largest gifts. When LoadAdditionalData is set, contact and
 * demographic fields are copied too. The same class is both the datasource and the row type, so
 * its properties are the report's columns, and rows come back sorted by last name then first name.
 */
using JalmeVo.APIs.Reports.Development;
using JalmeVo.Modules.Development.Donations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    public class DonationSummaryByPersonQueryVersion2 : GalsanexReportDatasourceBase<DonationSummaryByPersonReport.Parameters, DonationSummaryByPersonQueryVersion2>
    {

        /// <summary>
        /// Accepts every parameter set, including a begin date later than the end date, so nothing
        /// is checked before Run.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(DonationSummaryByPersonReport.Parameters Parameters)
        {
            return ValidationResultCollection.Success;
        }

        public override List<DonationSummaryByPersonQueryVersion2> Run(DonationSummaryByPersonReport.Parameters parameters)
        {

            // Copy parmeters
            var report_parameters = new DonationSummaryByPersonReport.Parameters();
            // The report runs on this copy, so the filter and ID assignments below change only the
            // copy and never the caller's object.
            report_parameters.CopyProperties(parameters);

            // The person filter comes from the base class's primary custom filter and the donation
            // filter from the secondary one, matching the Person and Donation labels used in
            // BuildFilterDescription.
            report_parameters.PersonFilter = BuildCustomFilterForPrimary();
            report_parameters.DonationFilter = BuildCustomFilterForSecondary();

            // SelectedIDs from the base class are passed as the donor profile IDs the report
            // should run for.
            report_parameters.RunForTheseDonorProfileIDsInstead = this.SelectedIDs;

            var result = DonationSummaryByPersonReport.Run(report_parameters);

            // Treat a minimum date as no date
            if (parameters.DonatedOnBeginDate == DateTime.MinValue) parameters.DonatedOnBeginDate = null;
            // These lines run after the report call and change the caller's parameters, not the
            // copy, so the report has already seen the original dates; the change reaches
            // BuildFilterDescription and anything that reads these parameters afterwards.
            if (parameters.DonatedOnEndDate == DateTime.MinValue) parameters.DonatedOnEndDate = null;

            var filterDescription = BuildFilterDescription(parameters);

            //=================================================
            // Convert DTO to dynamic object for view
            //=================================================
            var returnVal = new List<DonationSummaryByPersonQueryVersion2>();
            foreach (var donor in result)
            {
                // A missing list counts as empty, so a donor with no range list is skipped by the
                // next check and one with no lifetime list gets zero lifetime totals.
                var donationDateRange = donor.DonationsInDateRange ?? new List<ForCounting>();
                var donationLifetime = donor.DonationsLifetime ?? new List<ForCounting>();
                // Only donors with at least one donation in the date range produce a row; donors
                // with lifetime gifts alone are dropped.
                if (donationDateRange.Count == 0) continue;

                // Lifetime donated plus matched gives the responsible amount, for example 100
                // donated and 50 matched gives 150.
                var amtDonatedLife = donationLifetime.Select(x => (decimal?)x.Amount).Sum() ?? 0m;
                var amtMatchedLife = donationLifetime.Select(x => (decimal?)x.MatchedAmount).Sum() ?? 0m;
                var amtResponsibleLife = amtDonatedLife + amtMatchedLife;

                // Mean of Amount over all lifetime donations, e.g. 300 over 4 donations gives 75;
                // the zero-count guard returns 0 instead of dividing by zero.
                var amtDonatedAvgLife = donationLifetime.Count == 0 ? 0m : (amtDonatedLife / donationLifetime.Count);

                // Adds up every payment in each donation's PaymentsAgainst whatever the donation
                // type; a donation with no payments adds 0.
                var amtPaidLifeTime = donationLifetime.Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum() ?? 0m).Sum();
                // Pledges are matched by exact Type text, so only "Completed Pledge" and "Open
                // Pledge" count and any other spelling or casing is treated as a non-pledge.
                var amtPaidLifeTimePledge = donationLifetime.Where(x=> x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum() ?? 0m).Sum();
                // The pledge balance is this total minus the pledge payments above, so a pledge of
                // 1000 with payments of 300 and 200 leaves 500, and overpaid pledges give a
                // negative balance.
                var amtPledgeLifeTime = donationLifetime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => (decimal?)x.Amount).Sum() ?? 0m;

                // Same sums as the lifetime block, limited to donations in the date range.
                var amtDonated = donationDateRange.Select(x => (decimal?)x.Amount).Sum() ?? 0m;
                var amtMatched = donationDateRange.Select(x => (decimal?)x.MatchedAmount).Sum() ?? 0m;
                var amtResponsible = amtDonated + amtMatched;

                // The count here cannot be zero, because donors with an empty range were skipped
                // above.
                var amtDonatedAvg = donationDateRange.Count == 0 ? 0m : (amtDonated / donationDateRange.Count);

                var amtPaidRange = donationDateRange.Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum() ?? 0m).Sum();
                var amtPaidRangePledge = donationDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => (decimal?)p.Amount).Sum() ?? 0m).Sum();
                var amtPledgeRange = donationDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => (decimal?)x.Amount).Sum() ?? 0m;

                // OrderByDescending is stable, so when two donations share the top Amount the one
                // listed earlier by the report wins; an empty list falls back to a ForCounting
                // with default values.
                var largestDonationDateRange = donationDateRange.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();
                var largestDonationLifetime = donationLifetime.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();

                // After an ascending sort on DonatedOn, the last entry is the latest gift and the
                // first entry the earliest. On equal DonatedOn values the later-listed gift counts
                // as last and the earlier-listed one as first. An empty lifetime list leaves both
                // as a default ForCounting.
                var mostRecentDonation = donationLifetime.OrderBy(x => x.DonatedOn).LastOrDefault() ?? new ForCounting();
                var firstGift = donationLifetime.OrderBy(x => x.DonatedOn).FirstOrDefault() ?? new ForCounting();

                var row = new DonationSummaryByPersonQueryVersion2();
                // The row's PersonID holds the report's DonorID.
                row.PersonID = donor.DonorID;
                row.DonorFirstname = donor.Firstname;
                row.DonorLastname = donor.Lastname;
                row.DonorCompany = donor.Company;

                row.AmountDonatedInDateRange = amtDonated;
                row.AmountMatchedInDateRange = amtMatched;
                row.AmountPaidInDateRange = amtPaidRange;
                row.AmountResponsibleInDateRange = amtResponsible;
                row.AverageDonationInDateRange = amtDonatedAvg;
                row.NumberOfDonationsInDateRange = donationDateRange.Count;
                row.PledgeAmountPaidInDateRange = amtPaidRangePledge;
                row.PledgeAmountRemainingInDateRange = amtPledgeRange - amtPaidRangePledge;

                row.AmountDonatedLifetime = amtDonatedLife;
                row.AmountMatchedLifetime = amtMatchedLife;
                row.AmountPaidLifetime = amtPaidLifeTime;
                row.AmountResponsibleLifetime = amtResponsibleLife;
                row.AverageDonationLifetime = amtDonatedAvgLife;
                row.PledgeAmountPaidLifetime = amtPaidLifeTimePledge;
                row.PledgeAmountRemainingLifetime = amtPledgeLifeTime - amtPaidLifeTimePledge;

                row.LargestDonationInDateRange = largestDonationDateRange.Amount;
                row.DateOfLargestDonationInDateRange = largestDonationDateRange.DonatedOn;
                row.LargestDonationLifetime = largestDonationLifetime.Amount;
                row.DateOfLargestDonationLifetime = largestDonationLifetime.DonatedOn;

                row.FirstGiftAmount = firstGift.Amount;
                row.FirstGiftDate = firstGift.DonatedOn;

                row.LastGiftAmount = mostRecentDonation.Amount;
                row.LastGiftDate = mostRecentDonation.DonatedOn;

                row.NumberOfDonationsLifetime = donationLifetime.Count;
                // Every row carries the same filter description text.
                row.FilterDescription = filterDescription;

                // More Data
                if (parameters.LoadAdditionalData)
                {
                    //addy
                    if (donor.Address != null && !string.IsNullOrEmpty(donor.Address.AddressLine1))
                    {
                        // Address fields are copied only when the donor has an address with a
                        // non-empty first line; otherwise they stay null.
                        var addy = donor.Address;
                        row.DonorAddressLine1 = addy.AddressLine1;
                        row.DonorAddressLine2 = addy.AddressLine2;
                        row.DonorAddressCity = addy.City;
                        row.DonorAddressRegion = addy.Region;
                        row.DonorAddressPostalCode = addy.PostalCode;
                        row.DonorFullAddress = addy.ToSingleLine();
                    }

                    //this data is shown, but we can't sort/filter/group it
                    if (donor.CurrentlyEnrolledPrograms != null) row.CurrentlyEnrolledPrograms = string.Join(",", donor.CurrentlyEnrolledPrograms);
                    // Program lists are joined with commas in the order the report gives them, and
                    // a null list leaves the field null.
                    if (donor.CurrentProgramsOfWards != null) row.CurrentProgramsOfWards = string.Join(",", donor.CurrentProgramsOfWards);
                    if (donor.TermsAndProgramsEnrolled != null) row.TermsAndProgramsEnrolled = string.Join(",", donor.TermsAndProgramsEnrolled);

                    //email & phones
                    if (donor.EmailAddress != null && !string.IsNullOrEmpty(donor.EmailAddress.EmailAddress)) row.DonorEmailAddress = donor.EmailAddress.EmailAddress;
                    // The phone is written through ToSingleLine rather than as the raw PhoneNumber
                    // text, while the email is copied as is; each is set only when its text is
                    // non-empty.
                    if (donor.PhoneNumber != null && !string.IsNullOrEmpty(donor.PhoneNumber.PhoneNumber)) row.DonorPhone = donor.PhoneNumber.ToSingleLine();

                    //tags & roles
                    if (donor.Tags != null && donor.Tags.Count > 0) row.DonorTags = string.Join(";", donor.Tags.OrderBy(x => x));
                    // Tags and roles are sorted before joining with semicolons, so the same set
                    // always gives the same string; null or empty lists leave the field null.
                    if (donor.Roles != null && donor.Roles.Count > 0) row.DonorRoles = string.Join(";", donor.Roles.OrderBy(x => x));

                    //other demographic items
                    row.ClassOf = donor.ClassOf;
                    // Within the additional-data block these demographic values are copied as
                    // given, nulls included.
                    row.AdmissionRecordGraduationDate = donor.AdmissionRecordGraduationDate;

                    row.AlumnusRecordGraduationDate = donor.AlumnusRecordGraduationDate;


                }


                returnVal.Add(row);

            }

            // Rows are ordered by last name then first name with the default string comparer,
            // which puts null names first; donors with equal names keep the report's order because
            // OrderBy is stable.
            var returnValSorted = returnVal
                                .OrderBy(x => x.DonorLastname)
                                .ThenBy(x => x.DonorFirstname)
                                .ToList();
            return returnValSorted;
        }

        /// <summary>
        /// Passes the filter values, including the dates already reset to null, together with the
        /// base class's primary and secondary filters labelled Person and Donation, to
        /// FilterDescriptionHelper, and joins the parts it returns with a comma and a space.
        /// </summary>
        private string BuildFilterDescription(DonationSummaryByPersonReport.Parameters parameters)
        {
            var parts =
                FilterDescriptionHelper.GetAllParts(parameters.FundID, parameters.CampaignID, parameters.AppealID,
                    parameters.InKindChoice, parameters.AnonymousDonationChoice, parameters.DonationType,
                    parameters.CreditType, parameters.DonatedOnBeginDate, parameters.DonatedOnEndDate,
                    "Person", this.PrimaryCustomFilter, this.PrimarySystemFilter,
                    "Donation", this.SecondaryCustomFilter, this.SecondarySystemFilter);
            
            //put them together individually
            var result = string.Join(", ", parts);
            return result;
        }

        public string FilterDescription { get; set; }

        public Guid PersonID { get; set; }

        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set;}
        public string DonorAddressGreeting { get; set; }
        public string DonorFullAddress { get; set; }
        public string DonorAddressLine1 { get; set; }
        public string DonorAddressLine2 { get; set; }

        public string DonorAddressCity { get; set; }
        public string DonorAddressRegion { get; set; }
        public string DonorAddressPostalCode { get; set; }
        public string DonorAddressCountry { get; set; }

        public string DonorEmailAddress { get; set; }
        public string DonorPhone { get; set; }

        
        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }

        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }

        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        
        //Date Range Data
        public int NumberOfDonationsInDateRange { get; set; }
        
        [IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }

        [IsMoney]
        public decimal AverageDonationInDateRange { get; set; }

        [IsMoney]
        public decimal AmountPaidInDateRange { get; set; }

        
        [IsMoney]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        /// <summary>
        /// The range pledge amount minus payments against those pledges, for example 800 pledged
        /// and 500 paid gives 300; this is negative when pledges are overpaid.
        /// </summary>
        [IsMoney]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [IsMoney]
        public decimal AmountMatchedInDateRange { get; set; }

        /// <summary>
        /// Donated plus matched amounts within the date range.
        /// </summary>
        [IsMoney]
        public decimal AmountResponsibleInDateRange { get; set; }

        //Lifetime Data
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
        /// Taken from DonatedOn of the largest donation in the range.
        /// </summary>
        public string  DateOfLargestDonationInDateRange { get; set; }

        [IsMoney]
        public decimal LargestDonationLifetime { get; set; }

        public string DateOfLargestDonationLifetime { get; set; }

        [IsMoney]
        public decimal LastGiftAmount { get; set; }

        /// <summary>
        /// DonatedOn of the gift that sorts last by DonatedOn, or the ForCounting default when the
        /// lifetime list is empty.
        /// </summary>
        public string LastGiftDate { get; set; }

        [IsMoney]
        public decimal FirstGiftAmount { get; set; }

        public string FirstGiftDate { get; set; }

        /// <summary>
        /// A nested filter set with nullable IDs and dates plus a QueryModifier; ValidateParameters
        /// and Run take DonationSummaryByPersonReport.Parameters rather than this type.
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
            public Guid? PersonID { get; set; }

            public bool LoadAdditionalData { get; set; }

            public QueryModifier Modifier { get; set; }
        }

        

    }
}
