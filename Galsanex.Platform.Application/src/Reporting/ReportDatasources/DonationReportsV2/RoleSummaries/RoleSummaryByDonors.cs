/*
 * Turns the donor records behind a role summary into flat report rows, one per donor that passes
 * the ID filter. Create walks the input once and copies identity fields. It joins role titles and
 * donor-profile names into single strings, and fills the address, email, phone, program, tag and
 * role fields only when the source holds usable values. Each row is built on its own, with no
 * state carried between iterations, and the finished list is sorted by name before it is returned.
 */
using JalmeVo.APIs.Reports.Development;
using System;
using System.Collections.Generic;
using System.Linq;
using static JalmeVo.APIs.Reports.Development.RolePriorities;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries
{
    /// <summary>
    /// One report row per individual donor, holding contact and enrolment details but no donation
    /// totals.
    /// </summary>
    public class RoleSummaryByDonors
    {
        public Guid DonorID { get; set; }
        public string DonorType { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// RolesCounted holds the titles of the roles this donor was counted toward, sorted and
        /// joined with ", ", or null when there are none.
        /// </summary>
        public string RolesCounted { get; set; }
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
        /// <summary>
        /// DonorRoles comes from the donor's own Roles list and uses ";" as separator, so it can
        /// differ in content and format from RolesCounted.
        /// </summary>
        public string DonorRoles { get; set; }

        public string DonorTags { get; set; }


        public string CurrentProgramsOfWards { get; set; }

        public string CurrentlyEnrolledPrograms { get; set; }

        public string TermsAndProgramsEnrolled { get; set; }

        public string FilterDescription { get; set; }

        /// <summary>
        /// Returns the rows sorted by last name, then first name, regardless of input order.
        /// </summary>
        public static List<RoleSummaryByDonors> Create(JalmeVo.APIs.Reports.Development.RoleSummary.Parameters Parameters, List<RoleSummaryByDonor> RoleDonations, string BeginDateProper, string EndDateProper, RolePriorities Priorities, List<Guid> SelectedIDs = null)
        {
            // A null or empty SelectedIDs means no filtering, so every donor is kept; only a
            // non-empty list restricts the rows.
            var hasSelectedIds = SelectedIDs != null && SelectedIDs.Count > 0;

            var rollupDonors = new List<RoleSummaryByDonors>();

                foreach (var x in RoleDonations)
                {
                    // Contains scans the list, so each donor costs one pass over SelectedIDs. A
                    // donor that appears twice in the input yields two rows, since nothing here
                    // removes duplicates.
                    if (hasSelectedIds && !SelectedIDs.Contains(x.DonorID))
                        continue;

                    // Role titles and donor profiles are each sorted and joined with ", ". When
                    // NotEmpty() is false, the field is null.
                    var roleSummaryDonor = new RoleSummaryByDonors()
                    {
                        DonorID = x.DonorID,
                        DonorType = x.DonorType,
                        Firstname = x.Firstname,
                        Lastname = x.Lastname,
                        Company = x.Company,
                        RolesCounted = !x.RolesCountedToward.NotEmpty() ? null : string.Join(", ", x.RolesCountedToward.Select(r => r.Title).Select(y => y).OrderBy(y => y)),
                        MemberOfDonorProfiles = !x.DonorProfiles.NotEmpty() ? null : string.Join(", ", x.DonorProfiles.Select(y => y).OrderBy(y => y)),
                    };

                    // The whole address block is copied only when AddressLine1 has text. An
                    // address holding just a city, for example, leaves every address field null,
                    // the greeting included.
                    if (x.Address != null && !string.IsNullOrEmpty( x.Address.AddressLine1))
                    {
                        var defaultAddress = x.Address;

                        roleSummaryDonor.AddressGreeting = defaultAddress.Greeting;
                        roleSummaryDonor.AddressLine1 = defaultAddress.AddressLine1;
                        roleSummaryDonor.AddressLine2 = defaultAddress.AddressLine2;
                        roleSummaryDonor.AddressCity = defaultAddress.City;
                        roleSummaryDonor.AddressRegion = defaultAddress.Region;
                        roleSummaryDonor.AddressPostalCode = defaultAddress.PostalCode;
                        roleSummaryDonor.AddressCountry = defaultAddress.CountryCode;

                        roleSummaryDonor.FullAddress = defaultAddress.ToSingleLine();
                    }

                    // The program lists keep their given order and are joined with "," and no
                    // space. Tags and roles, by contrast, are sorted and joined with ";".
                    if (x.CurrentlyEnrolledPrograms != null)
                        roleSummaryDonor.CurrentlyEnrolledPrograms = string.Join(",", x.CurrentlyEnrolledPrograms);
                    if (x.CurrentProgramsOfWards != null)
                        roleSummaryDonor.CurrentProgramsOfWards = string.Join(",", x.CurrentProgramsOfWards);
                    if (x.TermsAndProgramsEnrolled != null)
                        roleSummaryDonor.TermsAndProgramsEnrolled = string.Join(",", x.TermsAndProgramsEnrolled);

                    if (x.EmailAddress != null && !string.IsNullOrEmpty( x.EmailAddress.EmailAddress))
                        roleSummaryDonor.EmailAddress = x.EmailAddress.EmailAddress;

                    // Presence is checked on the bare number, but the stored value is the
                    // single-line form of the whole phone record.
                    if (x.PhoneNumber != null && !string.IsNullOrEmpty(x.PhoneNumber.PhoneNumber))
                        roleSummaryDonor.Phone = x.PhoneNumber.ToSingleLine();

                    // An empty or null list leaves the field null rather than an empty string.
                    if (x.Tags != null && x.Tags.Count > 0)
                        roleSummaryDonor.DonorTags = string.Join(";", x.Tags.Select(y => y).OrderBy(y => y));

                    if (x.Roles != null && x.Roles.Count > 0)
                        roleSummaryDonor.DonorRoles = string.Join(";", x.Roles.Select(y => y).OrderBy(y => y));

                    // The class and graduation fields are copied as given, nulls included, with
                    // none of the presence checks used for the contact fields above.
                    roleSummaryDonor.ClassOf = x.ClassOf;
                    roleSummaryDonor.AdmissionRecordGraduationDate = x.AdmissionRecordGraduationDate;
                    roleSummaryDonor.AlumnusRecordGraduationDate = x.AlumnusRecordGraduationDate;

                    rollupDonors.Add(roleSummaryDonor);

                }

            // OrderBy is stable, so donors with the same names keep their input order. The default
            // string comparer puts null names first.
            var sortedDonors = rollupDonors.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname).ToList();
            // ToList builds a new list, separate from rollupDonors. An input with no matching
            // donors yields an empty list, not null.
            return sortedDonors;
            
        }

    }
}
