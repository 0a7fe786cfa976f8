/*
 * Plain data shapes for donation reports. They cover per-person donation rows and those rows
 * grouped under a tag name or a role title. They also cover a donor profile summary with default
 * contact details and related lists, giving totals by period, and a set of donation totals with
 * its list. None of the classes computes anything, and empty constructors leave every list and
 * nullable amount null until a caller sets them.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;


namespace Galsanex.Platform.Application.Reporting.Objects.Donations
{
    /// <summary>
    /// ByTagWrapper and ByRoleWrapper have the same shape and differ only in whether the group key
    /// is a tag name or a role title.
    /// </summary>
    public class ByTagWrapper
    {
        public string TagName { get; set; }
        public List<DonationPerson> People { get; set; }
        public ByTagWrapper()
        {

        }
    }
    public class ByRoleWrapper
    {
        public string AppRoleTitle { get; set; }
        public List<DonationPerson> People { get; set; }
        public ByRoleWrapper()
        {

        }
    }
    public class DonationPerson
    {
        public string DonorProfileTitle { get; set; }
        public string PersonTitle { get; set; }
        public string DonationType { get; set; }
        /// <summary>
        /// Amounts are nullable decimals, so null marks a missing amount separately from a zero
        /// one.
        /// </summary>
        public decimal? DonationAmount { get; set; }
        public decimal? AmountPaid { get; set; }
        public decimal? Balance { get; set; }
        public decimal? DueDuringDates { get; set; }
        public string CampaignTitle { get; set; }
        public string Role { get; set; }
        public string SubRole { get; set; }
        /// <summary>
        /// TagName and Role also appear as group keys on the wrappers. Nothing here checks that a
        /// person's own value matches the group it is placed in.
        /// </summary>
        public string TagName { get; set; }
        public string TagGroupTitle { get; set; }
        public DateTime? DonatedOnDate { get; set; }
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
        public DonationPerson()
        {

        }
    }
    public class DonationSummary
    {
        /// <summary>
        /// DonorProfileID is a non-nullable Guid, while the default address, phone and email IDs
        /// are nullable, so a profile may lack any of them.
        /// </summary>
        public Guid DonorProfileID { get; set; }
        public string ActualGivingName { get; set; }
        public string GivingSalutation { get; set; }
        public Guid? DefaultAddressID { get; set; }
        public string DefaultAddressSalutationFirst { get; set; }
        public string DefaultAddressSalutationLast { get; set; }
        public string DefaultAddressStreet1 { get; set; }
        public string DefaultAddressStreet2 { get; set; }
        public string DefaultAddressCity { get; set; }
        public string DefaultAddressRegion { get; set; }
        public string DefaultAddressPostalCode { get; set; }
        public string DefaultAddressCountry { get; set; }
        public string DefaultAddressText { get; set; }
        public Guid? DefaultPhoneID { get; set; }
        public string DefaultPhoneNumber { get; set; }
        public Guid? DefaultEmailAddressID { get; set; }
        public string DefaultEmailAddress { get; set; }
        public GivingSummary GivingSummary { get; set; }
        /// <summary>
        /// Persons, People and Companies are three separate lists of the same Person.Full type. The
        /// class does not relate or de-duplicate them.
        /// </summary>
        public List<Person.Full> Persons { get; set; }
        public List<Person.Full> People { get; set; }
        public List<Person.Full> Companies { get; set; }
        /// <summary>
        /// Donations is typed as object, so its items need a cast before use. ActualDonations holds
        /// typed Donation.Full entries.
        /// </summary>
        public List<object> Donations { get; set; }
        public List<Donation.Full> ActualDonations { get; set; }
        public List<Note.Full> Notes { get; set; }
        public List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }
        /// <summary>
        /// ShowNotes is independent of Notes, so a filled Notes list can sit alongside ShowNotes
        /// false.
        /// </summary>
        public bool ShowNotes { get; set; }
        public DonationSummary()
        {

        }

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
        /// The percentages and their Display strings are set separately. The text form is not
        /// derived from the number here, so the two can disagree if only one is updated.
        /// </summary>
        public decimal? PercentPledgePaidYTD { get; set; }
        public decimal? PercentPledgePaidLastYear { get; set; }
        public decimal? PercentPledgePaidPriorThreeYears { get; set; }
        public decimal? PercentPledgePaidTotal { get; set; }
        public string PercentPledgePaidYTDDisplay { get; set; }
        public string PercentPledgePaidLastYearDisplay { get; set; }
        public string PercentPledgePaidPriorThreeYearsDisplay { get; set; }
        public string PercentPledgePaidTotalDisplay { get; set; }
        public GivingSummary()
        {

        }
    }
    /// <summary>
    /// Totals alongside DonationList. The totals are stored values, not sums taken from the list.
    /// </summary>
    public class Donations
    {
        public decimal? TotalGifts { get; set; }
        public decimal? TotalPledges { get; set; }
        public decimal? TotalPaid { get; set; }
        public decimal? TotalDonations { get; set; }
        public List<Donation.Full> DonationList { get; set; }
        public Donations()
        {

        }
    }
}
