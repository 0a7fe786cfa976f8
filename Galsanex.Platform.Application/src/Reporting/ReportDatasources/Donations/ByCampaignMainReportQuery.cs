/*
 * Defines two plain data holders for a campaign report: ByCampaignMainItem, a flat row of
 * donor-profile, donation, address and person fields, and CampaignSummary, campaign totals set
 * beside a goal. Neither type has any logic, so every value is whatever the code building it
 * assigns.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    using Galsanex.Common.Lib.Validation;
    using System;
    using Galsanex.Common.Lib;

    public class ByCampaignMainItem
    {
        // Data From DonorProfile
        public string DonorProfileTitle { get; set; }
        public string GivingName { get; set; }


        // Data From Donation
        public decimal Amount { get; set; }
        public decimal Paid { get; set; }

		// data From Donor
		public string AddressTitle { get; set; }
        public string AddressTypeTitle { get; set; }
        public decimal Balance { get; set; }

        // Data From Person
        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
        public string PersonPrimaryEmail { get; set; }
        public string PersonPrimaryPhone { get; set; }
        public string PersonAddress1 { get; set; }
        public string PersonAddress2 { get; set; }
        public string PersonCity { get; set; }
        public string PersonRegion { get; set; }
        public string PersonPostalCode { get; set; }
        public string PersonCountryCode { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no donation date, and code reading it must handle null.
        /// </summary>
        public DateTime? DonatedOnDate { get; set; }
    }

    /// <summary>
    /// All fields are non-nullable decimals, so a summary that was never filled reads as zero
    /// rather than null, and AwayFromGoal and Balance are not derived from the other fields here.
    /// </summary>
    public class CampaignSummary
    {
        public decimal TotalGifts { get; set; }
        public decimal TotalPledges { get; set; }
        public decimal TotalCollected { get; set; }
        public decimal AwayFromGoal { get; set; }
        public decimal Payments { get; set; }
        public decimal Goal { get; set; }
        public decimal Balance { get; set; }
    }
}
