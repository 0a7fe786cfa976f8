/*
 * Gathers everything printed for one donor profile: its giving name and salutation, default
 * address, phone and email, a GivingSummary of totals by period, lists of persons, donations,
 * notes and metadata items, and a ShowNotes flag. Both classes are plain containers with no logic,
 * so every total, percentage and display string must be set by the code that fills them.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    using System;
    using System.Collections.Generic;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Lib;

    public class DonationSummary
    {
        public Guid DonorProfileID { get; set; }
        public String ActualGivingName { get; set; }
        public String GivingSalutation { get; set; }

        // Default Address
        public Guid? DefaultAddressID { get; set; }
        public String DefaultAddressSalutationFirst { get; set; }
        public String DefaultAddressSalutationLast { get; set; }
        public String DefaultAddressStreet1 { get; set; }
		public String DefaultAddressStreet2 { get; set; }
		public String DefaultAddressCity { get; set; }
		public String DefaultAddressRegion { get; set; }
		public String DefaultAddressPostalCode { get; set; }
		public String DefaultAddressCountry { get; set; }
        /// <summary>
        /// DefaultAddressText is set separately from the individual parts, so the two can differ if
        /// the builder fills them differently.
        /// </summary>
        public String DefaultAddressText { get; set; }

        // Default Phone
        public Guid? DefaultPhoneID { get; set; }
        public String DefaultPhoneNumber { get; set; }

        // Default Email
        public Guid? DefaultEmailAddressID { get; set; }
        public String DefaultEmailAddress { get; set; }

        // Giving Summary
        public GivingSummary GivingSummary { get; set; }

        // Persons
        public List<Person.Full> Persons { get; set; }
        public List<Person.Full> People { get; set; }
        public List<Person.Full> Companies { get; set; }

        // Donations
        public List<Donation.Full> ActualDonations { get; set; }

        // Notes
        public List<Note.Full> Notes { get; set; }

        // Solicitors and Receipters Data
        public List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }

        // Show Notes Flag
        public bool ShowNotes { get; set; }
    }
    public class GivingSummary
    {
        public decimal? GiftsYTD { get; set; }
        public decimal? GiftsLastYear { get; set; }
        public decimal? GiftsPriorThreeYears { get; set; }
        public decimal? PledgesYTD { get; set; }
        public decimal? PledgesLastYear { get; set; }
        public decimal? PledgesPriorThreeYears { get; set; }
        public decimal? PledgePaymentsYTD { get; set; }
        public decimal? PledgePaymentsLastYear { get; set; }
        public decimal? PledgePaymentsPriorThreeYears { get; set; }
        /// <summary>
        /// The Percent fields and their matching Display strings are set independently, since no
        /// formatting happens here; a percentage and its display text agree only if the filler sets
        /// both.
        /// </summary>
        public decimal? PercentPledgePaidYTD { get; set; }
        public decimal? PercentPledgePaidLastYear { get; set; }
        public decimal? PercentPledgePaidPriorThreeYears { get; set; }
        /// <summary>
        /// Like every total in this type it is nullable, so a period with no data can stay null
        /// instead of showing zero.
        /// </summary>
        public decimal? PercentPledgePaidTotal { get; set; }
        public string PercentPledgePaidYTDDisplay { get; set; }
        public string PercentPledgePaidLastYearDisplay { get; set; }
        public string PercentPledgePaidPriorThreeYearsDisplay { get; set; }
        public string PercentPledgePaidTotalDisplay { get; set; }

    }
}
