/*
 * A flat, logic-free row that joins donor-profile, person, donation, campaign, role, date, contact
 * and tag fields so a report can bind to one object per line.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    using Galsanex.Common.Lib.Validation;
    using System.Linq;
    using System;
	using Galsanex.Common.Lib;

    public class DonationPerson
    {
        // Data from donor profile
        public string DonorProfileTitle { get; set; }

        // Data from person
        public string PersonTitle { get; set; }

        // Data from donation
        public string DonationType { get; set; }
        /// <summary>
        /// The four amounts are nullable, so a missing value stays null instead of reading as zero,
        /// and code that adds them up must allow for null.
        /// </summary>
        public decimal? DonationAmount { get; set; }
        public decimal? AmountPaid { get; set; }
        public decimal? Balance { get; set; }
        /// <summary>
        /// DueDuringDates is a separate settable value; this type does not compute it from the
        /// other amounts.
        /// </summary>
        public decimal? DueDuringDates { get; set; }

        // data from campaign
        public string CampaignTitle { get; set; }

        // data from role
        public string Role { get; set; }
        public string SubRole { get; set; }

        // Dates
        public DateTime? DonatedOnDate { get; set; }

        // Data from Person
        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
        public string PersonAddress1 { get; set; }
        public string PersonAddress2 { get; set; }
        public string PersonCity { get; set; }
        public string PersonRegion { get; set; }
        public string PersonPostalCode { get; set; }
        public string PersonCountryCode { get; set; }
        public string PersonPrimaryPhone { get; set; }
        public string PersonPrimaryEmail { get; set; }

        // Tag Data
        public string TagName { get; set; }
        public string TagGroupTitle { get; set; }
    }
}
