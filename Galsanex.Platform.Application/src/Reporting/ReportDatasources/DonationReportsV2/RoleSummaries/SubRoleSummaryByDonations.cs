/*
 * Turns per-donation sub-role report records into flat report rows, one per donation, sorted by
 * donor last name and then first name. Each row copies the donation's scalar fields and joins its
 * credited sub-roles into one sorted text column. It computes paid and remaining amounts from the
 * applied payments. Every row carries the same filter description, built once from the parameters
 * and the full sub-role list. When the parameters ask for additional data, donor and donor-profile
 * contact fields, notes, members, programs, tags, roles and graduation fields are also filled,
 * each only when its source value is present.
 */
using JalmeVo.APIs.Reports.Development;
using Galsanex.Platform.Application.ClientSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    /// <summary>
    /// One instance is one report row; the static Create builds the whole list, and the properties
    /// below are the row's columns.
    /// </summary>
    public class SubRoleSummaryByDonations
    {
        /// <summary>
        /// Parameters and SubRoleDonations are dereferenced without checks, so both must be
        /// non-null. An empty donation list yields an empty result list. The returned list is new
        /// and already sorted, so callers need not re-sort it.
        /// </summary>
        public static List<SubRoleSummaryByDonations> Create(SubRoleSummary.Parameters Parameters, List<SubRoleSummaryByDonation> SubRoleDonations, string BeginDateProper, string EndDateProper, 
            SubRolePriorities Priorities, List<Guid> SelectedIDs)
        {
            // The sub-role list is fetched once per call and used only to build the filter
            // description.
            var subRoles = SubRoleSummary.GetAllSubRoles();

            // Computed outside the loop, so every row gets the same string instance.
            var filter_description = SubRoleSummaryBySubRoles.BuildFilterDescription(Parameters, subRoles);
            var resultSet = new List<SubRoleSummaryByDonations>();
            foreach (var d in SubRoleDonations)
            {
                // SubRolesCounted renders each credited sub-role as "Title - RoleTitle", sorts
                // those strings and joins them with ", ". For example, credits Lead/Coach and
                // Assistant/Coach give "Assistant - Coach, Lead - Coach". When NotEmpty is false
                // the column is null. AmountPaid and AmountRemaining start at zero and stay zero
                // if AppliedPayments is null. MetaDatas stays null for a null source, otherwise
                // each entry's key, text value and type are copied.
                var _donor = new SubRoleSummaryByDonations
                {
                    DonationID = d.DonationID,
                    Amount = d.Amount,
                    DonationType = d.DonationType,
                    DonatedOn = d.DonatedOn,
                    GivingName = d.GivingName,
                    PersonID = d.DonorID,
                    SubRolesCounted = d.SubRolesCredited.NotEmpty() ? string.Join(", ", d.SubRolesCredited.Select(r => r.Title + " - " + r.RoleTitle).OrderBy(x => x)) : null,
                    DonorFirstname = d.DonorFirstname,
                    DonorLastname = d.DonorLastname,
                    DonorCompany = d.DonorCompany,
                    AmountPaid = 0,
                    AmountRemaining = 0,
                    FundCode = d.FundCode,
                    FundTitle = d.FundTitle,
                    FundAmount = d.FundAmount,
                    FundRaised = d.FundRaised,
                    AppealCode = d.AppealCode,
                    AppealTitle = d.AppealTitle,
                    AppealAmount = d.AppealAmount,
                    AppealRaised = d.AppealRaised,
                    CampaignCode = d.CampaignCode,
                    CampaignTitle = d.CampaignTitle,
                    CampaignAmount = d.CampaignAmount,
                    CampaignRaised = d.CampaignRaised,

                    DonorProfileID = d.DonorProfileID,
                    DonorProfileGivingName = d.DonorProfileGivingName,

                    LastPaymentAmount = d.LastPaymentAmount,
                    LastPaymentDate = d.LastPaymentDate,
                    LastPaymentType = d.LastPaymentType,

                    InKindDescription = d.InKindDescription,
                    InKindFairMarketValue = d.InKindFairMarketValue,
                    InKindPerceivedValue = d.InKindPerceivedValue,

                    InHonorOf = d.InHonorOf,
                    InMemoryOf = d.InMemoryOf,

                    DonationTemplate = d.DonationTemplate,
                    PersonalizedNote = d.PersonalizedNote,

                    AdjustmentReasons = d.AdjustmentReasons,
                    AdjustmentComments = d.AdjustmentComments,
                    AdjustmentApprovedByOther = d.AdjustmentApprovedByOther,

                    CashGivenByName = d.CashGivenByName,
                    CashTakenByName = d.CashTakenByName,

                    CheckNumber = d.CheckNumber,
                    NameOnCheck = d.NameOnCheck,

                    NameOnCard = d.NameOnCard,
                    LastFourOnCard = d.LastFourOnCard,

                    ECheckAccountType = d.ECheckAccountType,
                    ECheckBankName = d.ECheckBankName,
                    ECheckNameOnAccount = d.ECheckNameOnAccount,

                    OtherPaymentAccountNumber = d.OtherPaymentAccountNumber,
                    OtherPaymentName = d.OtherPaymentName,
                    OtherPaymentNote = d.OtherPaymentNote,
                    OtherPaymentType = d.OtherPaymentType,

                    FilterDescription = filter_description,

                    // Get the Metadata for these people
                    MetaDatas = (d.MetaDatas == null ? null : d.MetaDatas.Select(x => new MetaDataValue
                    {
                        Key = x.Key,
                        Value = x.TextValue,
                        Type = x.Type,
                    }).ToList())
                };

                // Should never be null, but safety catch
                if (d.AppliedPayments != null)
                {
                    // Sums every applied payment amount on this donation.
                    _donor.AmountPaid = d.AppliedPayments.Select(x => (decimal?)x.Amount).Sum() ?? 0;
                    // The remaining amount is not clamped. For example, payments of 40 and 25 on a
                    // 100 donation give 65 paid and 35 remaining, while payments totalling 120
                    // give -20.
                    _donor.AmountRemaining = _donor.Amount - _donor.AmountPaid;
                }

                // When LoadAdditionalData is false, every column set inside this block, including
                // DonorType, keeps its default of null.
                if (Parameters.LoadAdditionalData)
                {
                    // An address counts only if AddressLine1 has text. A record with only a city
                    // or postal code leaves all donor address columns null.
                    if (d.Address != null && !string.IsNullOrEmpty(d.Address.AddressLine1))
                    {
                        var _addr = d.Address;

                        _donor.DonorAddressGreeting = _addr.Greeting;
                        _donor.DonorAddressLine1 = _addr.AddressLine1;
                        _donor.DonorAddressLine2 = _addr.AddressLine2;
                        _donor.DonorAddressCity = _addr.City;
                        _donor.DonorAddressRegion = _addr.Region;
                        _donor.DonorAddressPostalCode = _addr.PostalCode;
                        _donor.DonorAddressCountry = _addr.CountryCode;

                        // The single-line form comes from the address's own ToSingleLine, not from
                        // the columns set above.
                        _donor.DonorFullAddress = _addr.ToSingleLine();
                    }

                    // Email uses the raw address text, while phone below uses the number's
                    // ToSingleLine formatting; both require non-empty text.
                    if (d.EmailAddress != null && !string.IsNullOrEmpty(d.EmailAddress.EmailAddress)) _donor.DonorEmailAddress = d.EmailAddress.EmailAddress;

                    if (d.PhoneNumber != null && !string.IsNullOrEmpty(d.PhoneNumber.PhoneNumber)) _donor.DonorPhone = d.PhoneNumber.ToSingleLine();

                    // Profile address follows the same AddressLine1 rule, independently of the
                    // donor address.
                    if (d.DonorProfileAddress != null && !string.IsNullOrEmpty(d.DonorProfileAddress.AddressLine1))
                    {
                        var _addr = d.DonorProfileAddress;

                        _donor.DonorProfileAddressGreeting = _addr.Greeting;
                        _donor.DonorProfileAddressLine1 = _addr.AddressLine1;
                        _donor.DonorProfileAddressLine2 = _addr.AddressLine2;
                        _donor.DonorProfileAddressCity = _addr.City;
                        _donor.DonorProfileAddressRegion = _addr.Region;
                        _donor.DonorProfileAddressPostalCode = _addr.PostalCode;
                        _donor.DonorProfileAddressCountry = _addr.CountryCode;

                        _donor.DonorProfileFullAddress = _addr.ToSingleLine();
                    }

                    if (d.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(d.DonorProfileEmailAddress.EmailAddress)) _donor.DonorProfileEmailAddress = d.DonorProfileEmailAddress.EmailAddress;

                    if (d.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(d.DonorProfilePhoneNumber.PhoneNumber)) _donor.DonorProfilePhone = d.DonorProfilePhoneNumber.ToSingleLine();

                    // Notes are listed newest first. Each note is written as a short date in the
                    // client time zone, then type, then text, separated by colons, and notes are
                    // joined with "; ".
                    if (d.Notes != null && d.Notes.Count > 0)
                        _donor.Notes = string.Join("; ", d.Notes.OrderByDescending(x => x.DateUtc).Select(x => string.Format("{0:d}:{1}:{2}", x.DateUtc.NormalizeToClientTimezone(), x.NoteType, x.NoteText)));

                    if (d.Members != null && d.Members.Count > 0)
                    {

                        // The company class id is looked up once per donation that has members. A
                        // member with that class id is shown by company name, any other as "First
                        // Last".
                        int comp_pscid = new Company().GetSystemClassId();
                        // Sorting is by last name and then first name, even for members shown by
                        // company name.
                        _donor.MembersInDonorProfile = string.Join(", ", d.Members.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).Select(x => x.DonorSystemClassID == comp_pscid ? x.Company : string.Format("{0} {1}", x.Firstname, x.Lastname)));

                        // DonorType is set only when the profile has members, so profiles without
                        // members leave it null.
                        _donor.DonorType = d.DonorType;
                    }

                    // These three program columns join with a bare comma. A null list leaves the
                    // column null, while an empty list gives an empty string.
                    if (d.CurrentlyEnrolledPrograms != null) _donor.CurrentlyEnrolledPrograms = string.Join(",", d.CurrentlyEnrolledPrograms);
                    if (d.CurrentProgramsOfWards != null) _donor.CurrentProgramsOfWards = string.Join(",", d.CurrentProgramsOfWards);
                    if (d.TermsAndProgramsEnrolled != null) _donor.TermsAndProgramsEnrolled = string.Join(",", d.TermsAndProgramsEnrolled);

                    // Tags and roles are sorted alphabetically and joined with ";" without spaces;
                    // null or empty lists leave the columns null.
                    if (d.Tags != null && d.Tags.Count > 0) _donor.DonorTags = string.Join(";", d.Tags.OrderBy(x => x));
                    if (d.Roles != null && d.Roles.Count > 0) _donor.DonorRoles = string.Join(";", d.Roles.OrderBy(x => x));

                    // Unlike the guarded fields above, these three are copied whenever additional
                    // data is requested, nulls included.
                    _donor.ClassOf = d.ClassOf;
                    _donor.AdmissionRecordGraduationDate = d.AdmissionRecordGraduationDate;
                    _donor.AlumnusRecordGraduationDate = d.AlumnusRecordGraduationDate;

                }

                resultSet.Add(_donor);
            }

            // OrderBy is stable, so rows with equal names keep their input order. Rows with null
            // last names, such as company donors, sort before named ones under the default string
            // comparer.
            return resultSet.OrderBy(x => x.DonorLastname).ThenBy(x => x.DonorFirstname).ToList();
        }

        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public decimal Amount { get; set; }
        public string GivingName { get; set; }
        /// <summary>
        /// Carried as a string already formatted by the source record; it is not parsed or
        /// reformatted here.
        /// </summary>
        public string DonatedOn { get; set; }

        /// <summary>
        /// Computed by Create from applied payments rather than copied from the source.
        /// </summary>
        public decimal AmountPaid { get; set; }
        public decimal AmountRemaining { get; set; }

        /// <summary>
        /// Null when no sub-role was credited; otherwise a sorted, comma-separated list.
        /// </summary>
        public string SubRolesCounted { get; set; }

        public Guid PersonID { get; set; }
        public string DonorFirstname { get; set; }
        public string DonorLastname { get; set; }
        public string DonorCompany { get; set; }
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

        public Guid DonorProfileID { get; set; }
        /// <summary>
        /// Filled only when additional data is requested and the profile has members.
        /// </summary>
        public string MembersInDonorProfile { get; set; }
        public string DonorType { get; set; }
        public string DonorProfileGivingName { get; set; }
        public string DonorProfileAddressGreeting { get; set; }
        public string DonorProfileFullAddress { get; set; }
        public string DonorProfileAddressLine1 { get; set; }
        public string DonorProfileAddressLine2 { get; set; }
        public string DonorProfileAddressCity { get; set; }
        public string DonorProfileAddressRegion { get; set; }
        public string DonorProfileAddressPostalCode { get; set; }
        public string DonorProfileAddressCountry { get; set; }
        public string DonorProfileEmailAddress { get; set; }
        public string DonorProfilePhone { get; set; }

        public string InKindDescription { get; set; }
        public decimal? InKindPerceivedValue { get; set; }
        public decimal? InKindFairMarketValue { get; set; }

        public string DonationTemplate { get; set; }
        public string PersonalizedNote { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }

        public string FundTitle { get; set; }
        public string FundCode { get; set; }
        public decimal FundAmount { get; set; }
        public decimal FundRaised { get; set; }

        public string AppealTitle { get; set; }
        public string AppealCode { get; set; }
        public decimal AppealAmount { get; set; }
        public decimal AppealRaised { get; set; }

        public string CampaignTitle { get; set; }
        public string CampaignCode { get; set; }
        public decimal CampaignAmount { get; set; }
        public decimal CampaignRaised { get; set; }

        public string LastPaymentDate { get; set; }
        public decimal LastPaymentAmount { get; set; }
        public string LastPaymentType { get; set; }

        public string LastFourOnCard { get; set; }
        public string NameOnCard { get; set; }
        public string NameOnCheck { get; set; }
        public string CheckNumber { get; set; }

        public string AdjustmentReasons { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string AdjustmentComments { get; set; }

        public string OtherPaymentType { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentNote { get; set; }

        public string CashTakenByName { get; set; }
        public string CashGivenByName { get; set; }

        public string ECheckNameOnAccount { get; set; }
        public string ECheckAccountType { get; set; }
        public string ECheckBankName { get; set; }

        /// <summary>
        /// A single string holding every note, newest first, separated by "; ".
        /// </summary>
        public string Notes { get; set; }

        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }

        public string DonorRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        /// <summary>
        /// Identical on every row from one Create call.
        /// </summary>
        public string FilterDescription { get; set; }
        /// <summary>
        /// Null when the source donation had no metadata list.
        /// </summary>
        public List<MetaDataValue> MetaDatas { get; set; }
    }
}
