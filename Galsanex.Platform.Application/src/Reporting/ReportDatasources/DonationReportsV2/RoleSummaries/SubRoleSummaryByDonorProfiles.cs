/*
 * Turns donation-report API results into flat rows for two sub-role summary reports: one row per
 * donor profile with giving totals, and one row per donor with contact and enrollment details.
 * Each static Create walks its input list once and builds one row per item. The profile version
 * derives sums, averages, pledge balances and largest, first and last gifts from each profile's
 * donation lists, and adds contact fields only when Parameters.LoadAdditionalData is set. The
 * donor version copies fields, joins lists into delimited strings, and returns its rows sorted by
 * last name, then first name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalmeVo.Modules.Development.Donations;
using JalmeVo.Modules.People.Addresses;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
  /// <summary>
  /// One report row per donor profile. It implements IAdditionalProfileMembersInformation so that
  /// Create can hand it to InfoHelper.ApplyAdditionalInfo together with the profile's members.
  /// </summary>
  public class SubRoleSummaryByDonorProfiles : IAdditionalProfileMembersInformation
  {
    /// <summary>
    /// Copied from the source metadata, with each entry's TextValue becoming Value. It is null when
    /// the source list is null, not an empty list.
    /// </summary>
    public List<MetaDataValue> MetaDatas { get; set; }

    public Guid DonorProfileID { get; set; }
    public string DonorProfileGivingName { get; set; }

    /// <summary>
    /// Member names as "First Last", sorted by last name, then first name, and joined with ", ". It
    /// is null when the profile has no member list.
    /// </summary>
    public string MembersInDonorProfile { get; set; }
    public string DonorType { get; set; }

    public string DonorProfileGreeting { get; set; }
    /// <summary>
    /// This field and the address parts below are only filled when LoadAdditionalData is set and
    /// the source address has a non-empty first line. Otherwise they stay null.
    /// </summary>
    public string DonorProfileDefaultAddress { get; set; }
    public string DonorProfileDefaultAddressLine1 { get; set; }
    public string DonorProfileDefaultAddressLine2 { get; set; }
    public string DonorProfileDefaultAddressCity { get; set; }
    public string DonorProfileDefaultAddressRegion { get; set; }
    public string DonorProfileDefaultAddressPostalCode { get; set; }
    public string DonorProfileDefaultAddressCountry { get; set; }
    public string DonorProfileDefaultEmailAddress { get; set; }
    public string DonorProfileDefaultPhoneNumber { get; set; }
    /// <summary>
    /// Notes newest first, each written as "shortdate:type:text" with the date moved to the client
    /// timezone, and joined with "; ".
    /// </summary>
    public string DonorProfileNotes { get; set; }

    public string DonorRoles { get; set; }
    public string DonorSubRoles { get; set; }

    public string DonorTags { get; set; }
    public string CurrentProgramsOfWards { get; set; }
    public string CurrentlyEnrolledPrograms { get; set; }
    public string TermsAndProgramsEnrolled { get; set; }

    /// <summary>
    /// This and NumberOfDonationsLifetime are the counts of the matching lists after a null list
    /// has been replaced by an empty one, so they are 0 rather than missing.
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

    /// <summary>
    /// Holds pledge amounts minus the payments made against them. For example, an open pledge of
    /// 500 with payments of 150 and 50 gives 500 - 200 = 300.
    /// </summary>
    [IsMoney]
    public decimal PledgeAmountRemainingInDateRange { get; set; }

    [IsMoney]
    public decimal AmountMatchedInDateRange { get; set; }

    /// <summary>
    /// Holds the donated amount plus the matched amount. For example, 1,000 donated and 250 matched
    /// gives 1,250.
    /// </summary>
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

    /// <summary>
    /// Copied as text from the donation's DonatedOn. With no donations it holds whatever a
    /// default-constructed ForCounting carries.
    /// </summary>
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

    /// <summary>
    /// Built once per Create call, so every row from the same call carries the same text.
    /// </summary>
    public string FilterDescription { get; set; }

    /// <summary>
    /// Builds the rows in input order. It looks up every sub-role first so that the shared filter
    /// description can name them.
    /// </summary>
    public static List<SubRoleSummaryByDonorProfiles> Create(JalmeVo.APIs.Reports.Development.SubRoleSummary.Parameters Parameters, List<JalmeVo.APIs.Reports.Development.SubRoleSummaryByDonorProfile> SubRoleDonations,
      string BeginDateProper, string EndDateProper, JalmeVo.APIs.Reports.Development.SubRolePriorities Priorities, List<Guid> SelectedIDs)
    {
      // Get a list of subroles
      List<SubRole> AllSubRoles = JalmeVo.APIs.Reports.Development.SubRoleSummary.GetAllSubRoles();

      // Build Filter Description
      string FilterDescription = SubRoleSummaryBySubRoles.BuildFilterDescription(Parameters, AllSubRoles);

      // Summarize by donor profiles
      List<SubRoleSummaryByDonorProfiles> FinalList = new List<SubRoleSummaryByDonorProfiles>();
      foreach (JalmeVo.APIs.Reports.Development.SubRoleSummaryByDonorProfile d in SubRoleDonations)
      {
        // Null donation lists become empty lists here, so every later Sum, Count and ordering runs
        // without null checks and yields 0 for a profile with no gifts.
        List<ForCounting> DonationsInDateRange = d.DonationsInDateRange ?? new List<ForCounting>();
        List<ForCounting> DonationsLifetime = d.DonationsLifetime ?? new List<ForCounting>();

        decimal AmountDonatedLifetime = DonationsLifetime.Select(x => x.Amount).Sum();
        decimal AmountMatchedLifetime = DonationsLifetime.Select(x => x.MatchedAmount).Sum();
        decimal AmountResponsibleLifetime = AmountDonatedLifetime + AmountMatchedLifetime;
        // Divides by the count only when there is at least one donation. For example, 3 gifts
        // totalling 300 give 100, and no gifts give 0.00 instead of a division by zero.
        decimal AverageDonationLifetime = DonationsLifetime.Count == 0 ? 0.00m : AmountDonatedLifetime / DonationsLifetime.Count;
        // Sums every payment against every donation of any type. For example, two donations with
        // payments {100} and {40, 60} give 200.
        decimal AmountPaidLifetime = DonationsLifetime.Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
        // Only donations whose Type is exactly "Completed Pledge" or "Open Pledge" count here. Any
        // other type, or a different spelling, is left out of both pledge figures.
        decimal PledgeAmountPaidLifetime = DonationsLifetime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
        // This is the total pledged, not yet the remainder. The object initializer subtracts the
        // pledge payments to get the stored remaining value.
        decimal PledgeAmountRemainingLifetime = DonationsLifetime.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.Amount).Sum();

        decimal AmountDonatedInDateRange = DonationsInDateRange.Select(x => x.Amount).Sum();
        decimal AmountMatchedInDateRange = DonationsInDateRange.Select(x => x.MatchedAmount).Sum();
        decimal AmountResponsibleInDateRange = AmountDonatedInDateRange + AmountMatchedInDateRange;
        decimal AverageDonationInDateRange = DonationsInDateRange.Count == 0 ? 0.00m : AmountDonatedInDateRange / DonationsInDateRange.Count;
        decimal AmountPaidInDateRange = DonationsInDateRange.Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
        decimal PledgeAmountPaidInDateRange = DonationsInDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.PaymentsAgainst.Select(p => p.Amount).Sum()).Sum();
        decimal PledgeAmountRemainingInDateRange = DonationsInDateRange.Where(x => x.Type == "Completed Pledge" || x.Type == "Open Pledge").Select(x => x.Amount).Sum();

        // OrderByDescending is stable, so among equal largest amounts the one earliest in the
        // input list wins. An empty list falls back to a default ForCounting.
        ForCounting LargestDonationInDateRange = DonationsInDateRange.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();
        ForCounting LargestDonationLifetime = DonationsLifetime.OrderByDescending(x => x.Amount).FirstOrDefault() ?? new ForCounting();
        // DonatedOn is a string, so the first and last gift are chosen by comparing that text, not
        // by a parsed date. Equal texts keep their input order, so the last of the ties becomes
        // LastGift.
        ForCounting LastGift = DonationsLifetime.OrderBy(x => x.DonatedOn).LastOrDefault() ?? new ForCounting();
        ForCounting FirstGift = DonationsLifetime.OrderBy(x => x.DonatedOn).FirstOrDefault() ?? new ForCounting();

        // The pledge "remaining" values are computed inline as pledged minus paid. For example,
        // 1,000 pledged with 400 paid gives 600.
        SubRoleSummaryByDonorProfiles toAdd = new SubRoleSummaryByDonorProfiles()
        {
          DonorProfileID = d.DonorProfileID,
          DonorProfileGivingName = d.DonorProfileGivingName,
          DonorProfileGreeting = d.DonorProfileGreeting,
          DonorType = d.DonorType,

          MembersInDonorProfile = d.Members == null ? null : string.Join(", ", d.Members.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).Select(x => string.Format("{0} {1}", x.Firstname, x.Lastname))),
          DonorProfileNotes = d.DonorProfileNotes == null ? null : string.Join("; ", d.DonorProfileNotes.OrderByDescending(x => x.DateUtc).Select(x => string.Format("{0:d}:{1}:{2}", ClientSettingsHelper.NormalizeToClientTimezone(x.DateUtc), x.NoteType, x.NoteText))),
          FilterDescription = FilterDescription,

          AmountDonatedInDateRange = AmountDonatedInDateRange,
          AmountMatchedInDateRange = AmountMatchedInDateRange,
          AmountPaidInDateRange = AmountPaidInDateRange,
          AmountResponsibleInDateRange = AmountResponsibleInDateRange,
          AverageDonationInDateRange = AverageDonationInDateRange,
          NumberOfDonationsInDateRange = DonationsInDateRange.Count,
          PledgeAmountPaidInDateRange = PledgeAmountPaidInDateRange,
          PledgeAmountRemainingInDateRange = PledgeAmountRemainingInDateRange - PledgeAmountPaidInDateRange,

          AmountDonatedLifetime = AmountDonatedLifetime,
          AmountMatchedLifetime = AmountMatchedLifetime,
          AmountPaidLifetime = AmountPaidLifetime,
          AmountResponsibleLifetime = AmountResponsibleLifetime,
          AverageDonationLifetime = AverageDonationLifetime,
          PledgeAmountPaidLifetime = PledgeAmountPaidLifetime,
          PledgeAmountRemainingLifetime = PledgeAmountRemainingLifetime - PledgeAmountPaidLifetime,

          LargestDonationInDateRange = LargestDonationInDateRange.Amount,
          DateOfLargestDonationInDateRange = LargestDonationInDateRange.DonatedOn,

          LargestDonationLifetime = LargestDonationLifetime.Amount,
          DateOfLargestDonationLifetime = LargestDonationLifetime.DonatedOn,

          FirstGiftAmount = FirstGift.Amount,
          FirstGiftDate = FirstGift.DonatedOn,
          LastGiftAmount = LastGift.Amount,
          LastGiftDate = LastGift.DonatedOn,

          NumberOfDonationsLifetime = DonationsLifetime.Count,
          MetaDatas = d.MetaDatas == null ? null : d.MetaDatas.Select(x => new MetaDataValue()
          {
            Key = x.Key,
            Value = x.TextValue,
            Type = x.Type
          }).ToList()
        };

        // Optionally load additional data for a +huge+ performance hit
        if (Parameters.LoadAdditionalData)
        {
          if (d.DonorProfileAddress != null && !string.IsNullOrEmpty(d.DonorProfileAddress.AddressLine1))
          {
            Basic a = d.DonorProfileAddress;

            toAdd.DonorProfileDefaultAddressLine1 = a.AddressLine1;
            toAdd.DonorProfileDefaultAddressLine2 = a.AddressLine2;
            toAdd.DonorProfileDefaultAddressCity = a.City;
            toAdd.DonorProfileDefaultAddressRegion = a.Region;
            toAdd.DonorProfileDefaultAddressPostalCode = a.PostalCode;
            // The single-line form comes from the address's own ToSingleLine, not from joining the
            // parts set above.
            toAdd.DonorProfileDefaultAddress = a.ToSingleLine();
          }

          // An empty email string leaves the field null instead of setting it to "".
          if (d.DonorProfileEmailAddress != null && !string.IsNullOrEmpty(d.DonorProfileEmailAddress.EmailAddress))
          {
            toAdd.DonorProfileDefaultEmailAddress = d.DonorProfileEmailAddress.EmailAddress;
          }

          if (d.DonorProfilePhoneNumber != null && !string.IsNullOrEmpty(d.DonorProfilePhoneNumber.PhoneNumber))
          {
            // Stores the phone's ToSingleLine form, not the raw PhoneNumber that was checked for
            // emptiness.
            toAdd.DonorProfileDefaultPhoneNumber = d.DonorProfilePhoneNumber.ToSingleLine();
          }

          // Receives the row being built and the profile's member list, which may be null. It runs
          // only in this additional-data branch.
          InfoHelper.ApplyAdditionalInfo(toAdd, d.Members);
        }

        // Rows are added in the same order as the input profiles; this method does no sorting.
        FinalList.Add(toAdd);
      }



      return FinalList;
    }
  }

  /// <summary>
  /// One report row per individual donor, with name, contact, address, enrollment and sub-role text
  /// copied from the API result.
  /// </summary>
  public class SubRoleSummaryByDonors
  {
    public Guid DonorID { get; set; }
    public string DonorType { get; set; }

    public string Firstname { get; set; }
    public string Lastname { get; set; }
    public string Company { get; set; }

    /// <summary>
    /// Each sub-role is written as "Title - RoleTitle", and the strings are sorted alphabetically
    /// and joined with ", ". It is null when NotEmpty reports no entries.
    /// </summary>
    public string SubRolesCounted { get; set; }
    /// <summary>
    /// Profile entries are sorted with the default ordering of their own type and joined with ", ".
    /// It is null when NotEmpty reports none.
    /// </summary>
    public string MemberOfDonorProfiles { get; set; }

    public string AddressGreeting { get; set; }
    public string FullAddress { get; set; }
    public string AddressLine1 { get; set; }
    public string AddressLine2 { get; set; }
    public string AddressCity { get; set; }
    public string AddressRegion { get; set; }
    public string AddressPostalCode { get; set; }
    public string AddressCountry { get; set; }
    public string EmailAddress { get; set; }
    public string Phone { get; set; }

    public string ClassOf { get; set; }
    public string AdmissionRecordGraduationDate { get; set; }
    public string AlumnusRecordGraduationDate { get; set; }

    public string DonorRoles { get; set; }

    public string DonorTags { get; set; }
    public string CurrentProgramsOfWards { get; set; }
    public string CurrentlyEnrolledPrograms { get; set; }
    public string TermsAndProgramsEnrolled { get; set; }

    public string FilterDescription { get; set; }

    public static List<SubRoleSummaryByDonors> Create(JalmeVo.APIs.Reports.Development.SubRoleSummary.Parameters Parameters, List<JalmeVo.APIs.Reports.Development.SubRoleSummaryByDonor> SubRoleDonations,
      string BeginDateProper, string EndDateProper,
      JalmeVo.APIs.Reports.Development.SubRolePriorities Priorities, List<Guid> SelectedIDs)
    {
      // Flatten
      List<SubRoleSummaryByDonors> FinalList = new List<SubRoleSummaryByDonors>();
      // Fills one flat row per donor. The address, email and phone fields stay null unless their
      // source values have text.
      foreach (JalmeVo.APIs.Reports.Development.SubRoleSummaryByDonor d in SubRoleDonations)
      {
        SubRoleSummaryByDonors toAdd = new SubRoleSummaryByDonors()
        {
          DonorID = d.DonorID,
          DonorType = d.DonorType,
          Firstname = d.Firstname,
          Lastname = d.Lastname,
          Company = d.Company,
          SubRolesCounted = d.SubRolesCountedToward.NotEmpty() ? string.Join(", ", d.SubRolesCountedToward.Select(r => r.Title + " - " + r.RoleTitle).OrderBy(x => x)) : null,
          MemberOfDonorProfiles = d.DonorProfiles.NotEmpty() ? string.Join(", ", d.DonorProfiles.OrderBy(x => x)) : null
        };

        // As in the profile report, the address counts only if its first line is non-empty. Unlike
        // the profile report, it also copies the greeting and the country code.
        if (d.Address != null && !string.IsNullOrEmpty(d.Address.AddressLine1))
        {
          Basic a = d.Address;
          toAdd.AddressGreeting = a.Greeting;
          toAdd.AddressLine1 = a.AddressLine1;
          toAdd.AddressLine2 = a.AddressLine2;
          toAdd.AddressCity = a.City;
          toAdd.AddressRegion = a.Region;
          toAdd.AddressPostalCode = a.PostalCode;
          toAdd.AddressCountry = a.CountryCode;
          toAdd.FullAddress = a.ToSingleLine();
        }
        // The program lists are joined with a bare "," and no space, while tags and roles below
        // use ";". A null list leaves the field null, and an empty list gives "".
        if (d.CurrentlyEnrolledPrograms != null) toAdd.CurrentlyEnrolledPrograms = string.Join(",", d.CurrentlyEnrolledPrograms);
        if (d.CurrentProgramsOfWards != null) toAdd.CurrentProgramsOfWards = string.Join(",", d.CurrentProgramsOfWards);
        if (d.TermsAndProgramsEnrolled != null) toAdd.TermsAndProgramsEnrolled = string.Join(",", d.TermsAndProgramsEnrolled);
        if (d.EmailAddress != null && !string.IsNullOrEmpty(d.EmailAddress.EmailAddress)) toAdd.EmailAddress = d.EmailAddress.EmailAddress;
        if (d.PhoneNumber != null && !string.IsNullOrEmpty(d.PhoneNumber.PhoneNumber)) toAdd.Phone = d.PhoneNumber.ToSingleLine();
        // Tags and roles are sorted before joining, so the output does not depend on the source
        // order. An empty list leaves the field null.
        if (d.Tags != null && d.Tags.Count > 0) toAdd.DonorTags = string.Join(";", d.Tags.OrderBy(x => x));
        if (d.Roles != null && d.Roles.Count > 0) toAdd.DonorRoles = string.Join(";", d.Roles.OrderBy(x => x));
        // Class and graduation values are copied as they are, with no null check.
        toAdd.ClassOf = d.ClassOf;
        toAdd.AdmissionRecordGraduationDate = d.AdmissionRecordGraduationDate;
        toAdd.AlumnusRecordGraduationDate = d.AlumnusRecordGraduationDate;

        // The list is sorted by Lastname, then Firstname, only after all donors are added. Donors
        // with equal names keep their input order because OrderBy is stable.
        FinalList.Add(toAdd);
      }

      // Order
      return FinalList.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ToList();
    }
  }
}
