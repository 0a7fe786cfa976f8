/*
 * Defines the rows the role and sub-role summaries return, layered so each richer row inherits the
 * simpler one's fields: donor details, then donor profile details, then donation details. Small
 * subclasses add a role or sub-role list to each layer. CountedDonation and AppliedPayment carry
 * the figures that Gift.Load builds and the by-role views list. Dates stay strings as stored and
 * are converted only where the counting code orders or filters by them.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application;
using JalmeVo.Modules.Development.Donations;
using JalmeVo.Modules.General;

namespace JalmeVo.APIs.Reports.Development
{
    /// <summary>A donation as the role summaries count it.</summary>
    public class CountedDonation
    {
        public Guid DonationID { get; set; }
        /// <summary>
        /// The hard-credit donor, even when the donation was credited to its profile's members
        /// instead.
        /// </summary>
        public Guid DonorID { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Total of the donations that name this one as their matched gift; 0 when there are none,
        /// and never added into Amount.
        /// </summary>
        public decimal MatchedAmount { get; set; }
        public string Type { get; set; }
        public string DonatedOn { get; set; }
        /// <summary>
        /// Empty, not null, for a donation with no invoice.
        /// </summary>
        public List<AppliedPayment> AppliedPayments { get; set; }
    }

    /// <summary>A payment applied to a donation: its date (as stored) and amount.</summary>
    public class AppliedPayment
    {
        /// <summary>
        /// Kept as stored; Gift.Fill converts it with ToDateTimeNullable to find the latest
        /// payment.
        /// </summary>
        public string Date { get; set; }
        public decimal Amount { get; set; }
        public string Type { get; set; }
    }

    /// <summary>One role and the donations credited to it.</summary>
    public class RoleSummaryByRole
    {
        public Role Role { get; set; }
        /// <summary>
        /// Refers to the same CountedDonation objects as every other role row that lists the
        /// donation.
        /// </summary>
        public List<CountedDonation> Donations { get; set; }
    }

    /// <summary>One sub-role and the donations credited to it.</summary>
    public class SubRoleSummaryBySubRole
    {
        public SubRole.Full SubRole { get; set; }
        public List<CountedDonation> Donations { get; set; }
    }

    /// <summary>What the donor rows (by donor and by donor profile) show of a person.</summary>
    public class DonorDetails
    {
        public Guid DonorID { get; set; }
        public string DonorType { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// Giving names of the profiles the donor gave through, each the override when non-empty,
        /// otherwise the calculated name.
        /// </summary>
        public List<string> DonorProfiles { get; set; }
        public Modules.People.Addresses.Basic Address { get; set; }
        public Modules.People.EmailAddresses.Basic EmailAddress { get; set; }
        public Modules.People.PhoneNumbers.Basic PhoneNumber { get; set; }
        public List<string> Tags { get; set; }
        public List<string> Roles { get; set; }
        public List<string> SubRoles { get; set; }
        public List<string> CurrentlyEnrolledPrograms { get; set; }
        public List<string> CurrentProgramsOfWards { get; set; }
        public List<string> TermsAndProgramsEnrolled { get; set; }
        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }
    }

    /// <summary>A donor and the roles their donations counted toward.</summary>
    public class RoleSummaryByDonor : DonorDetails
    {
        /// <summary>
        /// The person's whole entry in the role map built with the run's HighestOnly flag, not only
        /// the roles matched to one donation.
        /// </summary>
        public List<Role> RolesCountedToward { get; set; }
    }

    /// <summary>A donor and the sub-roles their donations counted toward.</summary>
    public class SubRoleSummaryByDonor : DonorDetails
    {
        public List<SubRole.Full> SubRolesCountedToward { get; set; }
    }

    /// <summary>A donor profile, its members and its donations (in the date range and lifetime).</summary>
    public class DonorProfileDetails : DonorDetails
    {
        public Guid DonorProfileID { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorProfileGreeting { get; set; }
        /// <summary>
        /// People joined to the profile; joined IDs that are not people are left out.
        /// </summary>
        public List<ProfileMember> Members { get; set; }
        public List<NoteItem> DonorProfileNotes { get; set; }
        /// <summary>
        /// The profile's donations that passed the report filters and counted toward at least one
        /// role.
        /// </summary>
        public List<ForCounting> DonationsInDateRange { get; set; }
        /// <summary>
        /// Every donation of the profile, loaded without the report's date range or other filters.
        /// </summary>
        public List<ForCounting> DonationsLifetime { get; set; }
        public List<MetaDataItem> MetaDatas { get; set; }
        public Modules.People.Addresses.Basic DonorProfileAddress { get; set; }
        public Modules.People.EmailAddresses.Basic DonorProfileEmailAddress { get; set; }
        public Modules.People.PhoneNumbers.Basic DonorProfilePhoneNumber { get; set; }
    }

    public class RoleSummaryByDonorProfile : DonorProfileDetails
    {
        /// <summary>
        /// Union of the roles its counted donations were credited to, one per RoleID, with the
        /// first occurrence kept.
        /// </summary>
        public List<Role> RolesCountedToward { get; set; }
    }

    public class SubRoleSummaryByDonorProfile : DonorProfileDetails
    {
        public List<SubRole.Full> SubRolesCountedToward { get; set; }
    }

    /// <summary>One credited donation with its gift, payment, fund/appeal/campaign and donor details.</summary>
    public class DonationDetails : DonorProfileDetails
    {
        public Guid DonationID { get; set; }
        /// <summary>
        /// Gift.Fill sets this to the same hard-credit donor as DonorID.
        /// </summary>
        public Guid ParentID { get; set; }
        public int ParentSystemClassID { get; set; }
        public string ParentFirstname { get; set; }
        public string ParentLastname { get; set; }
        public string CreditType { get; set; }
        public decimal Amount { get; set; }
        public string DonationType { get; set; }
        public string DonatedOn { get; set; }
        public string GivingName { get; set; }
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set; }
        public string FundCode { get; set; }
        public string FundTitle { get; set; }
        public decimal FundAmount { get; set; }
        public decimal FundRaised { get; set; }
        public string AppealCode { get; set; }
        public string AppealTitle { get; set; }
        public decimal AppealAmount { get; set; }
        public decimal AppealRaised { get; set; }
        public string CampaignCode { get; set; }
        public string CampaignTitle { get; set; }
        public decimal CampaignAmount { get; set; }
        public decimal CampaignRaised { get; set; }
        /// <summary>
        /// Amount of the latest-dated applied payment; stays 0, with date and type null, when there
        /// are none.
        /// </summary>
        public decimal LastPaymentAmount { get; set; }
        public string LastPaymentDate { get; set; }
        public string LastPaymentType { get; set; }
        public string InKindDescription { get; set; }
        public decimal? InKindFairMarketValue { get; set; }
        public decimal? InKindPerceivedValue { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }
        public string DonationTemplate { get; set; }
        public string PersonalizedNote { get; set; }
        public string AdjustmentReasons { get; set; }
        public string AdjustmentComments { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string CashGivenByName { get; set; }
        public string CashTakenByName { get; set; }
        public string CheckNumber { get; set; }
        public string NameOnCheck { get; set; }
        public string NameOnCard { get; set; }
        public string LastFourOnCard { get; set; }
        public string ECheckAccountType { get; set; }
        public string ECheckBankName { get; set; }
        public string ECheckNameOnAccount { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentNote { get; set; }
        public string OtherPaymentType { get; set; }
        public List<AppliedPayment> AppliedPayments { get; set; }
        public List<NoteItem> Notes { get; set; }
    }

    public class RoleSummaryByDonation : DonationDetails
    {
        /// <summary>
        /// The donation's credited roles, deduplicated by RoleID and in priority order;
        /// RunByDonations keeps only donations where this is non-empty.
        /// </summary>
        public List<Role> RolesCredited { get; set; }
    }

    public class SubRoleSummaryByDonation : DonationDetails
    {
        /// <summary>
        /// Sub-role counterpart of RolesCredited, deduplicated by SubRoleID and in priority order.
        /// </summary>
        public List<SubRole.Full> SubRolesCredited { get; set; }
    }
}
