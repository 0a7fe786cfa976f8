/*
 * Turns per-donation role summary records into flat report rows, one row per input donation. The
 * static Create method fetches all roles and builds one filter description before its loop. For
 * each record it copies the donation, donor, fund, appeal, campaign and payment fields, then works
 * out the paid and remaining amounts from the applied payments. When the parameters ask for
 * additional data, it also fills in address, email, phone, notes, household members, programs,
 * tags and roles. The finished rows are sorted by donor last name and then first name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeVo.APIs.Reports.Development;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    /// <summary>
    /// One flat report row per donation. Several string properties hold lists already joined into
    /// text, so a report can show them without further formatting.
    /// </summary>
    public class RoleSummaryByDonations
    {
        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public decimal Amount { get; set; }

        public string GivingName { get; set; }
        /// <summary>
        /// Copied as a string straight from the source record; it is not parsed or reformatted
        /// here.
        /// </summary>
        public string DonatedOn { get; set; }
        public decimal AmountPaid { get; set; }
        /// <summary>
        /// Equals Amount minus AmountPaid when applied payments exist, and stays zero otherwise.
        /// Nothing clamps it, so an overpaid donation gives a negative value.
        /// </summary>
        public decimal AmountRemaining { get; set; }
        /// <summary>
        /// Titles of the roles credited with this donation, sorted alphabetically and joined with
        /// ", ". It is null when there are no credited roles.
        /// </summary>
        public string RolesCounted { get; set; }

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
        /// Set only when additional data is loaded and the record has members. Companies appear by
        /// company name and people as "First Last".
        /// </summary>
        public string MembersInDonorProfile { get; set; }

        /// <summary>
        /// Set only inside the members block, so it stays null for a record without members even
        /// when additional data is loaded.
        /// </summary>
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

        public string Notes { get; set; }

        public string ClassOf { get; set; }
        public string AdmissionRecordGraduationDate { get; set; }
        public string AlumnusRecordGraduationDate { get; set; }
        public string DonorRoles { get; set; }
        public string DonorSubRoles { get; set; }
        public string DonorTags { get; set; }
        public string CurrentProgramsOfWards { get; set; }
        public string CurrentlyEnrolledPrograms { get; set; }
        public string TermsAndProgramsEnrolled { get; set; }

        /// <summary>
        /// Built once per Create call and shared by every row, so all rows from one call carry the
        /// same text.
        /// </summary>
        public string FilterDescription { get; set; }

        /// <summary>
        /// Each source entry is copied into a new MetaDataValue, with TextValue becoming Value. A
        /// null source list stays null instead of becoming empty.
        /// </summary>
        public List<MetaDataValue> MetaDatas { get; set; }

        /// <summary>
        /// Builds one row per element of RoleDonations, in any input order, and returns them sorted
        /// by donor name. An empty input gives an empty list. Parameters decides whether the
        /// contact and profile details are filled in.
        /// </summary>
        public static List<RoleSummaryByDonations> Create(RoleSummary.Parameters Parameters, List<RoleSummaryByDonation> RoleDonations, string BeginDateProper, string EndDateProper, RolePriorities Priorities, List<Guid> SelectedIDs = null)
        {
            // Fetched once per call rather than per donation; it is used only to build the filter
            // description.
            var rqRoles = RoleSummary.GetAllRoles();

            // Computed outside the loop because the text depends only on the parameters and roles,
            // not on any single donation.
            var strFilterDescription = RoleSummaryByRoles.BuildFilterDescription(Parameters, rqRoles);

            var result = new List<RoleSummaryByDonations>();
            foreach (var rd in RoleDonations)
            {

                // AmountPaid and AmountRemaining start at zero here and are overwritten below only
                // when applied payments exist.
                var roledonor = new RoleSummaryByDonations
                {
                    DonationID = rd.DonationID,
                    Amount = rd.Amount,
                    DonationType = rd.DonationType,
                    DonatedOn = rd.DonatedOn,
                    GivingName = rd.GivingName,
                    PersonID = rd.DonorID,

                    RolesCounted = (rd.RolesCredited).NotEmpty()
                        ? string.Join(", ", rd.RolesCredited.Select(r => r.Title).OrderBy(x => x))
                        : null,

                    DonorFirstname = rd.DonorFirstname,
                    DonorLastname = rd.DonorLastname,
                    DonorCompany = rd.DonorCompany,
                    AmountPaid = decimal.Zero,
                    AmountRemaining = decimal.Zero,

                    FundCode = rd.FundCode,
                    FundTitle = rd.FundTitle,
                    FundAmount = rd.FundAmount,
                    FundRaised = rd.FundRaised,

                    AppealCode = rd.AppealCode,
                    AppealTitle = rd.AppealTitle,
                    AppealAmount = rd.AppealAmount,
                    AppealRaised = rd.AppealRaised,

                    CampaignCode = rd.CampaignCode,
                    CampaignTitle = rd.CampaignTitle,
                    CampaignAmount = rd.CampaignAmount,
                    CampaignRaised = rd.CampaignRaised,

                    DonorProfileID = rd.DonorProfileID,
                    DonorProfileGivingName = rd.DonorProfileGivingName,
                    LastPaymentAmount = rd.LastPaymentAmount,
                    LastPaymentDate = rd.LastPaymentDate,
                    LastPaymentType = rd.LastPaymentType,

                    InKindDescription = rd.InKindDescription,
                    InKindFairMarketValue = rd.InKindFairMarketValue,
                    InKindPerceivedValue = rd.InKindPerceivedValue,

                    InHonorOf = rd.InHonorOf,
                    InMemoryOf = rd.InMemoryOf,
                    DonationTemplate = rd.DonationTemplate,
                    PersonalizedNote = rd.PersonalizedNote,

                    AdjustmentReasons = rd.AdjustmentReasons,
                    AdjustmentComments = rd.AdjustmentComments,
                    AdjustmentApprovedByOther = rd.AdjustmentApprovedByOther,


                    CashGivenByName = rd.CashGivenByName,
                    CashTakenByName = rd.CashTakenByName,

                    CheckNumber = rd.CheckNumber,
                    NameOnCheck = rd.NameOnCheck,
                    NameOnCard = rd.NameOnCard,
                    LastFourOnCard = rd.LastFourOnCard,
                    ECheckAccountType = rd.ECheckAccountType,
                    ECheckBankName = rd.ECheckBankName,
                    ECheckNameOnAccount = rd.ECheckNameOnAccount,
                    OtherPaymentAccountNumber = rd.OtherPaymentAccountNumber,
                    OtherPaymentName = rd.OtherPaymentName,
                    OtherPaymentNote = rd.OtherPaymentNote,
                    OtherPaymentType = rd.OtherPaymentType,

                    FilterDescription = strFilterDescription,

                    MetaDatas = rd.MetaDatas == null ? null : rd.MetaDatas.Select(x => new MetaDataValue { Key = x.Key, Value = x.TextValue, Type = x.Type }).ToList(),
                };

                // Example: Amount 100 with applied payments of 30 and 45 gives AmountPaid 75 and
                // AmountRemaining 25.
                if (rd.AppliedPayments != null)
                {
                    // Summing as decimal? and taking GetValueOrDefault yields 0 for an empty
                    // payment list, so AmountRemaining then equals Amount.
                    roledonor.AmountPaid = rd.AppliedPayments.Select(x => (decimal?)x.Amount).Sum().GetValueOrDefault();
                    roledonor.AmountRemaining = roledonor.Amount - roledonor.AmountPaid;
                }

                // Without this flag every contact, profile, note, member, program, tag and role
                // field stays null. Only the base donation and donor fields are filled.
                if (Parameters.LoadAdditionalData)
                {


                    // The address is copied only when AddressLine1 is present. An address that has
                    // a city or postal code but no first line is dropped whole, not partly copied.
                    if (rd.Address != null && !string.IsNullOrEmpty(rd.Address.AddressLine1))
                    {
                        var add = rd.Address;
                        roledonor.DonorAddressGreeting = add.Greeting;
                        roledonor.DonorAddressLine1 = add.AddressLine1;
                        roledonor.DonorAddressLine2 = add.AddressLine2;
                        roledonor.DonorAddressCity = add.City;
                        roledonor.DonorAddressRegion = add.Region;
                        roledonor.DonorAddressPostalCode = add.PostalCode;
                        roledonor.DonorAddressCountry = add.CountryCode;
                        // The single-line form comes from the address object itself, not from the
                        // fields copied above.
                        roledonor.DonorFullAddress = add.ToSingleLine();
                    }

                    // An email record with an empty address string leaves DonorEmailAddress null.
                    if (rd.EmailAddress != null && !string.IsNullOrEmpty(rd.EmailAddress.EmailAddress))
                        roledonor.DonorEmailAddress = rd.EmailAddress.EmailAddress;

                    // The check looks at the raw PhoneNumber, but the stored value is the object's
                    // single-line form.
                    if (rd.PhoneNumber != null && !string.IsNullOrEmpty(rd.PhoneNumber.PhoneNumber))
                        roledonor.DonorPhone = rd.PhoneNumber.ToSingleLine();

                    // The same first-line rule applies to the profile address: without
                    // AddressLine1 none of the profile address fields are set.
                    if (rd.DonorProfileAddress != null && !string.IsNullOrEmpty(rd.DonorProfileAddress.AddressLine1))
                    {
                        var add = rd.DonorProfileAddress;
                        roledonor.DonorProfileAddressGreeting = add.Greeting;
                        roledonor.DonorProfileAddressLine1 = add.AddressLine1;
                        roledonor.DonorProfileAddressLine2 = add.AddressLine2;
                        roledonor.DonorProfileAddressCity = add.City;
                        roledonor.DonorProfileAddressRegion = add.Region;
                        roledonor.DonorProfileAddressPostalCode = add.PostalCode;
                        roledonor.DonorProfileAddressCountry = add.CountryCode;
                        roledonor.DonorProfileFullAddress = add.ToSingleLine();
                    }


                    if (rd.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(rd.DonorProfileEmailAddress.EmailAddress))
                        roledonor.DonorProfileEmailAddress = rd.DonorProfileEmailAddress.EmailAddress;

                    if (rd.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(rd.DonorProfilePhoneNumber.PhoneNumber))
                        roledonor.DonorProfilePhone = rd.DonorProfilePhoneNumber.ToSingleLine();


                    // Notes are listed newest first, each as "date:type:text" with the date
                    // converted to the client time zone and printed in short date format, and
                    // joined with "; ". Example: two notes give "newer; older".
                    if (rd.Notes != null && rd.Notes.Count > 0)
                        roledonor.Notes = string.Join("; ",
                            rd.Notes.OrderByDescending(x => x.DateUtc)
                                .Select(x =>
                                    string.Format("{0:d}:{1}:{2}", x.DateUtc.NormalizeToClientTimezone(), x.NoteType, x.NoteText)));

                    if (rd.Members != null && rd.Members.Count > 0)
                    {
                        // The Company class id is looked up once per donation that has members.
                        // Members with that class id are shown by company name, everyone else as
                        // "First Last".
                        var comp_pscid = new Company().GetSystemClassId();
                        // Sorting uses Lastname and Firstname even for company members, so a
                        // company's position depends on those fields rather than on its company
                        // name.
                        roledonor.MembersInDonorProfile = string.Join(", ",
                            rd.Members
                              .OrderBy(x => x.Lastname)
                              .ThenBy(x => x.Firstname)
                              .Select(x => x.DonorSystemClassID == comp_pscid
                                        ? x.Company
                                        : string.Format("{0} {1}", x.Firstname, x.Lastname)));
                        roledonor.DonorType = rd.DonorType;
                    }

                    // The program lists are joined with "," and no space, in their original order.
                    // An empty list gives an empty string rather than null.
                    if (rd.CurrentlyEnrolledPrograms != null)
                        roledonor.CurrentlyEnrolledPrograms = string.Join(",", rd.CurrentlyEnrolledPrograms);
                    if (rd.CurrentProgramsOfWards != null)
                        roledonor.CurrentProgramsOfWards = string.Join(",", rd.CurrentProgramsOfWards);

                    if (rd.TermsAndProgramsEnrolled != null)
                        roledonor.TermsAndProgramsEnrolled = string.Join(",", rd.TermsAndProgramsEnrolled);

                    // Tags, roles and sub-roles are sorted and joined with ";". Unlike the program
                    // lists, an empty collection leaves the field null.
                    if (rd.Tags != null && rd.Tags.Count > 0)
                        roledonor.DonorTags = string.Join(";", rd.Tags.OrderBy(x => x));

                    if (rd.Roles != null && rd.Roles.Count > 0)
                        roledonor.DonorRoles = string.Join(";", rd.Roles.OrderBy(x => x));

                    if (rd.SubRoles != null && rd.SubRoles.Count > 0)
                        roledonor.DonorSubRoles = string.Join(";", rd.SubRoles.OrderBy(x => x));

                    // These three values are copied as they are, even when null.
                    roledonor.ClassOf = rd.ClassOf;
                    roledonor.AdmissionRecordGraduationDate = rd.AdmissionRecordGraduationDate;
                    roledonor.AlumnusRecordGraduationDate = rd.AlumnusRecordGraduationDate;

                }


                result.Add(roledonor);
            }


            // OrderBy is a stable sort, so rows for the same donor keep their input order. Rows
            // with a null last name sort before all others.
            var query = result.OrderBy(x => x.DonorLastname).ThenBy(x => x.DonorFirstname).ToList();

            return query;
        }
    }
}
