/*
 * Builds the LYBUNT donor list by turning today's date into two back-to-back one-year windows and
 * handing them to DonorProfileAdvancedComparisonQueryVersion2. Run first finds where the current
 * calendar or fiscal year starts, then makes the last complete year the primary window and the
 * year after it the opposite window. It passes the caller's parameters, the selected IDs and the
 * four filters to a new comparison query and runs it. Each returned row is copied into an instance
 * of this class and given a fixed description. The class is both the datasource and its row type,
 * so its properties below are the shape of each result row.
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
    public class DonorProfileLYBUNTQueryVersion2 : GalsanexReportDatasourceBase<DonorProfileLYBUNTQueryVersion2.Parameters, DonorProfileLYBUNTQueryVersion2>
    {
        /// <summary>
        /// Report options. Run reads only YearStyleChoice itself and passes the whole object on
        /// through CopyProperties.
        /// </summary>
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
            /// Only the exact value "FiscalYear" selects fiscal years, and only when a fiscal start
            /// is configured. Any other value, including null, gives calendar years.
            /// </summary>
            public string YearStyleChoice { get; set; }
            public Guid SuperTermID { get; set; }
            public QueryModifier Modifier { get; set; }

            /// <summary>
            /// Flag used to tell the report whether or not to load the Additional Data, including
            /// Donating Institutions, Events, etc.
            /// </summary>
            public bool LoadAdditionalData { get; set; }
        }

        /// <summary>
        /// Accepts any input, because Run takes all its dates from the clock and the fiscal-year
        /// setting rather than from the parameters.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(DonorProfileLYBUNTQueryVersion2.Parameters Parameters)
        {
            return ValidationResultCollection.Success;
        }

        public override List<DonorProfileLYBUNTQueryVersion2> Run(DonorProfileLYBUNTQueryVersion2.Parameters parameters)
        {

            // The client setting holds the fiscal year start as a string. Only its month and day
            // are used below.
            string fiscalYearStart = ClientSettingBase<string, FiscalYearStart>.GetValue();
            DateTime fiscalYearStartDate = fiscalYearStart.ToDateTime();

            DateTime now = DateTime.Now;
            DateTime checkIfThisYearHasBeenDonatedTo = new DateTime();
            // Both conditions must hold: a fiscal year style with no configured start falls back
            // to calendar years.
            if (parameters.YearStyleChoice == "FiscalYear" && !string.IsNullOrEmpty(fiscalYearStart))
            {
                // Puts the fiscal start in the current calendar year even if today is still before
                // it. For example, a July 1 setting gives July 1 of this year.
                checkIfThisYearHasBeenDonatedTo = new DateTime(now.Year, fiscalYearStartDate.Month, fiscalYearStartDate.Day);

            }
            else
            {
                // Calendar default: January 1 of the current year.
                checkIfThisYearHasBeenDonatedTo = new DateTime(now.Year, 1, 1);
            } //check if the current year has been donated to already.

            DateTime beginDate; //second year to check
            // Steps back to the last complete year. With a July 1 start in March, this July has
            // not come yet, so the current fiscal year began last July and beginDate is July 1 two
            // years back. In August the cutoff has passed, so beginDate is July 1 one year back.
            if (now >= checkIfThisYearHasBeenDonatedTo)
            {
                beginDate = checkIfThisYearHasBeenDonatedTo.AddYears(-1); //if so, check last year
            }
            else
            {
                beginDate = checkIfThisYearHasBeenDonatedTo.AddYears(-2); //if not, check 2 years ago
            }

            // The primary window is one year minus one second. For example, July 1 two years back
            // through June 30 of last year at 23:59:59.
            DateTime endDate = beginDate.AddYears(1).AddSeconds(-1); //first year to check
            // The opposite window begins exactly one second after the primary window ends, so the
            // two ranges touch without overlapping.
            DateTime comparisonEndDate = beginDate.AddYears(1);       //first year to check needs this comparison end date
            // endDate plus one year, so the opposite window is also one year minus one second long
            // and covers the current year.
            DateTime comparisonEndDateOpposite = endDate.AddYears(1);  //second  year to check needs this comparison end date

            // The comparison query does the selection. This class only supplies the dates and
            // passes on the same selected IDs and filters it was given.
            var myreport = new DonorProfileAdvancedComparisonQueryVersion2();
            myreport.SelectedIDs = SelectedIDs;
            myreport.PrimaryCustomFilter = PrimaryCustomFilter;
            myreport.PrimarySystemFilter = PrimarySystemFilter;
            myreport.SecondaryCustomFilter = SecondaryCustomFilter;
            myreport.SecondarySystemFilter = SecondarySystemFilter;
            DonorProfileAdvancedComparisonQueryVersion2.Parameters ThisParameter = new DonorProfileAdvancedComparisonQueryVersion2.Parameters();
            // Copied before the date fields are assigned, so the four dates set next are the ones
            // the comparison query receives.
            ThisParameter.CopyProperties(parameters);
            ThisParameter.DonatedOnBeginDate = beginDate.ToProperString();
            ThisParameter.DonatedOnEndDate = endDate.ToProperString();
            ThisParameter.DonatedOnBeginDateOpposite = comparisonEndDate.ToProperString();
            ThisParameter.DonatedOnEndDateOpposite = comparisonEndDateOpposite.ToProperString();
            string desService = "Donor Profile LYBUNT";

            var regResults = myreport.Run(ThisParameter);
            var results = new List<DonorProfileLYBUNTQueryVersion2>();
            // Each comparison row becomes a row of this class. The description is set after
            // CopyProperties so every row carries the same label.
            foreach (DonorProfileAdvancedComparisonQueryVersion2 ThisResult in regResults)
            {
                DonorProfileLYBUNTQueryVersion2 Thisrow = new DonorProfileLYBUNTQueryVersion2();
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
        public string ShowingDescription {get;set;}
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
    /// <summary>
    /// The InDateRange fields below belong to the windows Run passed to the comparison query.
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
