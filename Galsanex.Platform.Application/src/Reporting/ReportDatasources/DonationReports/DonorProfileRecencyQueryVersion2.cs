/*
 * Turns one chosen year into two date windows and hands them to
 * DonorProfileAdvancedComparisonQueryVersion2. The first window is that year itself, and the
 * second is a century-long span that starts right after it. ValidateParameters requires the year.
 * Run converts the year into a start date using calendar or fiscal years and sets the four date
 * fields. It then passes on the selected IDs and filters, runs the comparison query and copies
 * each returned row into an instance of this class with a fixed description. The class is also the
 * row type, so its properties below are the shape of each result row.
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
    public class DonorProfileRecencyQueryVersion2 : GalsanexReportDatasourceBase<DonorProfileRecencyQueryVersion2.Parameters, DonorProfileRecencyQueryVersion2>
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
            /// Only "CalendarYear" forces calendar years, the reverse of the LYBUNT report, which
            /// keys on "FiscalYear". Any other value uses the fiscal start when one is configured.
            /// </summary>
            public string YearStyleChoice { get; set; }
            /// <summary>
            /// The year as text. Run converts it with Convert.ToInt16, so it must be a whole number
            /// in Int16 range. The DateTime constructor then needs it between 1 and 9999.
            /// </summary>
            public string DonatedOnSomeYear { get; set; }
            public Guid SuperTermID { get; set; }
            public QueryModifier Modifier { get; set; }

            /// <summary>
            /// Flag used to tell the report whether or not to load the Additional Data, including
            /// Donating Institutions, Events, etc.
            /// </summary>
            public bool LoadAdditionalData { get; set; }
        }

        /// <summary>
        /// Checks only that the year is present. A non-numeric value passes here and then fails in
        /// Convert.ToInt16 in Run.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(DonorProfileRecencyQueryVersion2.Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(Parameters.DonatedOnSomeYear))
                results.AddResult("DonatedOnSomeYear", "Please indicate the year to check for donations.");
            return results;
        }

        public override List<DonorProfileRecencyQueryVersion2> Run(DonorProfileRecencyQueryVersion2.Parameters parameters)
        {
            short theYear = Convert.ToInt16(parameters.DonatedOnSomeYear);
            string fiscalYearStart = ClientSettingBase<string, FiscalYearStart>.GetValue();
            DateTime? fiscalYearStartDate = fiscalYearStart.ToDateTimeNullable();
            // Start of the chosen year. It is January 1 for calendar years or when no fiscal start
            // is configured, and otherwise the fiscal month and day in that year. For example,
            // year Y with a July 1 start gives July 1 of Y, which covers July of Y through June of
            // Y+1.
            DateTime beginDate = (parameters.YearStyleChoice == "CalendarYear" || string.IsNullOrEmpty(fiscalYearStart)) ? new DateTime(theYear, 1, 1) : new DateTime(theYear, fiscalYearStartDate.Value.Month, fiscalYearStartDate.Value.Day);

            DateTime theDate = beginDate;
            // The primary window runs one full year from beginDate. Unlike the LYBUNT report, no
            // second is subtracted, so the window ends at the start of the next year.
            DateTime endDate = theDate.AddYears(1);
            // The opposite window starts at the same instant the primary window ends.
            DateTime comparisonEndDate = theDate.AddYears(1);
            // The opposite window reaches 100 years past that point, so it takes in all later
            // giving. A chosen year close to 9999 pushes this past DateTime's range, and AddYears
            // then throws.
            DateTime comparisonEndDateOpposite = endDate.AddYears(100);

            // The comparison query does the selection. This class only supplies the dates and
            // passes on its own selected IDs and filters.
            var myreport = new DonorProfileAdvancedComparisonQueryVersion2();
            DonorProfileAdvancedComparisonQueryVersion2.Parameters ThisParameter = new DonorProfileAdvancedComparisonQueryVersion2.Parameters();
            // Copied before the date fields are assigned, so those assignments are what the
            // comparison query receives.
            ThisParameter.CopyProperties(parameters);
            ThisParameter.DonatedOnEndDateOpposite = null;
            ThisParameter.DonatedOnBeginDate = theDate.ToProperString();
            ThisParameter.DonatedOnEndDate = endDate.ToProperString();
            ThisParameter.DonatedOnBeginDateOpposite = comparisonEndDate.ToProperString();
            ThisParameter.DonatedOnEndDateOpposite = comparisonEndDateOpposite.ToProperString();
            myreport.SelectedIDs = SelectedIDs;
            myreport.PrimaryCustomFilter = PrimaryCustomFilter;
            myreport.PrimarySystemFilter = PrimarySystemFilter;
            myreport.SecondaryCustomFilter = SecondaryCustomFilter;
            myreport.SecondarySystemFilter = SecondarySystemFilter;
            string desService = "Donor Profiles Recency";

            var regResults = myreport.Run(ThisParameter);
            var results = new List<DonorProfileRecencyQueryVersion2>();
            // Each comparison row becomes a row of this class. The description is set after
            // CopyProperties so every row carries the same label.
            foreach (DonorProfileAdvancedComparisonQueryVersion2 ThisResult in regResults)
            {
                DonorProfileRecencyQueryVersion2 Thisrow = new DonorProfileRecencyQueryVersion2();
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
        public List<MetaDataValue> MetaDatas { get; set; }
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
        public string DonorRoles { get; set; }
        /// <summary>
        /// This row type has a sub-roles column that the LYBUNT and SYBUNT row types do not.
        /// </summary>
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }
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
        /// <summary>
        /// The InDateRange fields below belong to the chosen-year windows Run passed to the
        /// comparison query.
        /// </summary>
        public int NumberOfDonationsInDateRange { get; set; }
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
