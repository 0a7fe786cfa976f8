/*
 * Finds SYBUNT donors by turning a begin year and an end year into two windows and handing them to
 * DonorProfileAdvancedComparisonQueryVersion2. The primary window spans the chosen years. The
 * opposite window starts with the current calendar or fiscal year and runs to DateTime.MaxValue.
 * ValidateParameters requires both years. Run works out the current fiscal year start from the
 * client setting and the clock, builds the windows, passes on the selected IDs and filters, and
 * runs the comparison query. It then copies each returned row into an instance of this class,
 * which is also the row type, with a fixed description.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using System.Xml.Serialization;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports
{
    /// <summary>
    /// The generic arguments make Run take the nested Parameters and return a list of this same
    /// class.
    /// </summary>
    public class DonorProfileSYBUNTQueryVersion2 : GalsanexReportDatasourceBase<DonorProfileSYBUNTQueryVersion2.Parameters, DonorProfileSYBUNTQueryVersion2>
    {
        public class Parameters
        {
            public string CampaignID { get; set; }
            public string AppealID { get; set; }
            public string FundID { get; set; }
            public string DonationType { get; set; }
            public string InKindChoice { get; set; }
            public string AnonymousDonationChoice { get; set; }
            public string CampaignIDOpposite { get; set; }
            public string AppealIDOpposite { get; set; }
            public string FundIDOpposite { get; set; }
            /// <summary>
            /// As in the Recency report, only "CalendarYear" forces calendar years. Any other value
            /// uses the fiscal start when one is configured.
            /// </summary>
            public string YearStyleChoice { get; set; }
            /// <summary>
            /// Begin and end years as text. Run converts each with Convert.ToInt16, so each must be
            /// a whole number in Int16 range and a valid DateTime year.
            /// </summary>
            public string DonatedOnSomeYear { get; set; }
            public string DonatedOnEndYear { get; set; }
            public Guid SuperTermID { get; set; }
            public QueryModifier Modifier { get; set; }

            /// <summary>
            /// Flag used to tell the report whether or not to load the Additional Data, including
            /// Donating Institutions, Events, etc.
            /// </summary>
            public bool LoadAdditionalData { get; set; }

            /// <summary>
            /// Run does not read this flag itself.
            /// </summary>
            public bool RequireConsecutiveGivingInYearsSelected { get; set; }
        }

        /// <summary>
        /// Checks only that both years are present. It does not check that they parse or what order
        /// they are in.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(DonorProfileSYBUNTQueryVersion2.Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Parameters.DonatedOnSomeYear))
                results.AddResult("DonatedOnSomeYear", "Please indicate the begin year to check for donations.");
            if (string.IsNullOrEmpty(Parameters.DonatedOnEndYear))
                results.AddResult("DonatedOnEndYear", "Please indicate the end year to check for donations.");
            return results;
        }

        public override List<DonorProfileSYBUNTQueryVersion2> Run(DonorProfileSYBUNTQueryVersion2.Parameters parameters)
        {
            short theBeginYear = Convert.ToInt16(parameters.DonatedOnSomeYear);
            short theEndYear = Convert.ToInt16(parameters.DonatedOnEndYear);
            string fiscalYearStart = ClientSettingBase<string, FiscalYearStart>.GetValue();
            // If the setting parses to null, GetValueOrDefault gives DateTime.MinValue, whose
            // month and day are both 1. The fiscal dates below then fall on January 1.
            DateTime fyEndDate = fiscalYearStart.ToDateTimeNullable().GetValueOrDefault();
            int fiscalYearStartDay = fyEndDate.Day;
            int fiscalYearStartMonth = fyEndDate.Month;
            int fiscalYearStartYear = fyEndDate.Year;
            // The fiscal start month and day placed in the current calendar year.
            DateTime fiscalYearStartDateCheck = new DateTime(DateTime.Now.Year, fiscalYearStartMonth, fiscalYearStartDay);
            // fyEndDate now holds the start of the current fiscal year. That is this year's start
            // once today is past it, and last year's start otherwise. With a July 1 start, in
            // August it is July 1 of this year, and in March it is July 1 of last year.
            fyEndDate = DateTime.Now > fiscalYearStartDateCheck ? fiscalYearStartDateCheck : fiscalYearStartDateCheck.AddYears(-1);

            // Start of the begin year. For example, begin year B gives January 1 of B for calendar
            // years, or July 1 of B with a July fiscal start.
            DateTime beginDate = (parameters.YearStyleChoice == "CalendarYear" || string.IsNullOrEmpty(fiscalYearStart)) ? new DateTime(theBeginYear, 1, 1) : new DateTime(theBeginYear, fyEndDate.Month, fyEndDate.Day);
            // Start of the end year, built the same way from the end year.
            DateTime endDate = (parameters.YearStyleChoice == "CalendarYear" || string.IsNullOrEmpty(fiscalYearStart)) ? new DateTime(theEndYear, 1, 1) : new DateTime(theEndYear, fyEndDate.Month, fyEndDate.Day);

            DateTime theDate = beginDate;
            // Last day of the end year, found by adding one year to its start and subtracting one
            // day. Calendar end year E gives December 31 of E at midnight. A July start gives June
            // 30 of E+1 at midnight.
            DateTime theEndDate = endDate.AddYears(1).AddDays(-1);
            // The opposite window starts at the beginning of the current year. That is January 1
            // of this year for calendar years, and otherwise the current fiscal year start
            // computed above.
            DateTime comparisonEndDate = (parameters.YearStyleChoice == "CalendarYear" || string.IsNullOrEmpty(fiscalYearStart)) ? new DateTime(DateTime.Now.Year, 1, 1) : fyEndDate;
            DateTime comparisonEndDateOpposite = fyEndDate.AddYears(1).AddDays(-1);

            // The comparison query does the selection. This class only supplies the dates and
            // passes on its own selected IDs and filters.
            var myreport = new DonorProfileAdvancedComparisonQueryVersion2();
            DonorProfileAdvancedComparisonQueryVersion2.Parameters ThisParameter = new DonorProfileAdvancedComparisonQueryVersion2.Parameters();
            // Copied before the date fields are assigned, so those assignments are what the
            // comparison query receives.
            ThisParameter.CopyProperties(parameters);
            myreport.SelectedIDs = SelectedIDs;
            myreport.PrimaryCustomFilter = PrimaryCustomFilter;
            myreport.PrimarySystemFilter = PrimarySystemFilter;
            myreport.SecondaryCustomFilter = SecondaryCustomFilter;
            myreport.SecondarySystemFilter = SecondarySystemFilter;
            ThisParameter.DonatedOnBeginDate = theDate.ToProperString();
            ThisParameter.DonatedOnEndDate = theEndDate.ToProperString();
            ThisParameter.DonatedOnBeginDateOpposite = comparisonEndDate.ToProperString();
            // The opposite window is open-ended and reaches DateTime.MaxValue, so it takes in any
            // giving from the current year onward.
            ThisParameter.DonatedOnEndDateOpposite = DateTime.MaxValue.ToProperString();
            string desService = "Donor Profile SYBUNT/Consecutive Year Giving";

            var regResults = myreport.Run(ThisParameter);
            var results = new List<DonorProfileSYBUNTQueryVersion2>();
            // Each comparison row becomes a row of this class. The description is set after
            // CopyProperties so every row carries the same label.
            foreach (DonorProfileAdvancedComparisonQueryVersion2 ThisResult in regResults)
            {
                DonorProfileSYBUNTQueryVersion2 Thisrow = new DonorProfileSYBUNTQueryVersion2();
                Thisrow.CopyProperties(ThisResult);
                Thisrow.ShowingDescription = desService;
                results.Add(Thisrow);
            }
            return results;
        }

        /// <summary>
        /// This is a list of metadata values associated with the donor profiles
        /// found by this report.
        /// </summary>
        [DoNotExport]
        [XmlIgnore]
        public List<MetaDataValue> MetaData { get; set; }
        /// <summary>
        /// Fixed label that Run sets on every row.
        /// </summary>
        [DoNotExport]
        public string ShowingDescription { get; set; }
        /// <summary>
        /// These row fields are filled from the comparison query's result rows in Run.
        /// </summary>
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
        /// Read-only and derived on each read: LastDonatedDate is parsed with ToDateTimeNullable
        /// and then formatted with ToShortDate.
        /// </summary>
        public string LastDonatedDateFormatted
        {
            get
            {
                return LastDonatedDate.ToDateTimeNullable().ToShortDate();
            }
        }
        public string LastDonationType { get; set; }
        public decimal LastDonationAmount { get; set; }
        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// Per-year breakdowns kept as strings next to the numeric range totals. Only this row type
        /// among the three has them.
        /// </summary>
        public string NumberOfDonationsEachYearInDateRange { get; set; }
        [IsMoney]
        public decimal AmountDonatedInDateRange { get; set; }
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
        public string FilterDescription { get; set; }
        public string FilterOppositeDescription { get; set; }
        public string FilterOperatorDescription { get; set; }
    }
}
