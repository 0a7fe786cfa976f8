/*
 * Builds mailing label rows for selections made in donation report grids. Three builders each read
 * the selected ids from the bulk candidates and look up either donor profiles, profile members or
 * people with their addresses. Each address becomes one MailingLabel whose display address is
 * formatted against the company country and the world country list, and the finished list becomes
 * the report's data source. The empty subclasses further down reuse these three builders unchanged
 * under other type names, some of them in other namespaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.DonationReports
{
    /// <summary>
    /// One label per donor profile selected in a donation report's grid (by DonorProfileID), named
    /// by its giving name, at the profile's actual address; profiles without one get no label.
    /// </summary>
    public class DonorProfileSelectionMailingLabels : MailingLabelsBaseReport
    {
        /// <summary>
        /// Reads DonorProfileID values from the bulk candidates, drops duplicates and asks
        /// DonorProfile.App for mailing data. Labels keep the lookup's order, because no sort is
        /// applied.
        /// </summary>
        protected override void OnDataSourceDemanded(EventArgs e)
        {
            // A null candidate list counts as an empty selection, so the lookup receives an empty
            // list rather than null.
            var guids = GetGuidsFromBulkCandidates("DonorProfileID") ?? new List<Guid>();
            // The country list and the company country are fetched once per run and handed to
            // every MakeAddressForReport call below.
            var countries = WorldCountry.GetCountriesAsDictionary();
            var country = CompanyCountry.GetValue();
            var labels = new List<MailingLabel>();
            // Distinct drops repeated ids, so a profile chosen twice in the grid is requested only
            // once.
            foreach (var profile in DonorProfile.App.GetMailingLabelsForDonorProfiles(guids.Distinct().ToList()))
            {
                var address = profile.ActualAddress;
                if (address == null) continue;
                // Firstname repeats the giving name and Lastname is an empty string, so every name
                // field carries a value even though ActualGivingName is a single string. AddressID
                // is copied as well.
                labels.Add(new MailingLabel
                {
                    Greeting = address.Greeting,
                    Name = profile.ActualGivingName,
                    Address = AddressHelper.MakeAddressForReport(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, country, countries),
                    Address1 = address.Address1,
                    Address2 = address.Address2,
                    City = address.City,
                    Region = address.Region,
                    PostalCode = address.PostalCode,
                    CountryCode = address.CountryCode,
                    AddressID = address.AddressID,
                    Firstname = profile.ActualGivingName,
                    Lastname = ""
                });
            }
            CheckEmptyReport(labels);
            this.DataSource = labels;
        }
    }

    /// <summary>
    /// One label per member (person or company) of each donor profile selected in a donation
    /// report's grid, named by the member, at the member's default address; members without one
    /// get no label.
    /// </summary>
    public class DonorProfileMemberSelectionMailingLabels : MailingLabelsBaseReport
    {
        /// <summary>
        /// Follows the same flow as the profile labels, except that the lookup returns members,
        /// each with a single Address, and the member's ParentTitle names the label.
        /// </summary>
        protected override void OnDataSourceDemanded(EventArgs e)
        {
            var guids = GetGuidsFromBulkCandidates("DonorProfileID") ?? new List<Guid>();
            var countries = WorldCountry.GetCountriesAsDictionary();
            var country = CompanyCountry.GetValue();
            var labels = new List<MailingLabel>();
            foreach (var member in DonorProfile.App.GetMailingLabelsForDonorProfileMembers(guids.Distinct().ToList()))
            {
                var address = member.Address;
                // A member with no address is skipped, so the label count can be lower than the
                // member count.
                if (address == null) continue;
                labels.Add(new MailingLabel
                {
                    Greeting = address.Greeting,
                    Name = member.ParentTitle,
                    Address = AddressHelper.MakeAddressForReport(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, country, countries),
                    Address1 = address.Address1,
                    Address2 = address.Address2,
                    City = address.City,
                    Region = address.Region,
                    PostalCode = address.PostalCode,
                    CountryCode = address.CountryCode,
                    AddressID = address.AddressID,
                    Firstname = member.ParentTitle,
                    Lastname = ""
                });
            }
            CheckEmptyReport(labels);
            this.DataSource = labels;
        }
    }

    /// <summary>
    /// One label per person selected in a donation report's grid (by PersonID), named by the
    /// person, at each of their addresses that receive mail.
    /// </summary>
    public class PersonSelectionMailingLabels : MailingLabelsBaseReport
    {
        /// <summary>
        /// Reads PersonID values rather than profile ids, and may emit several labels for one
        /// person, one for each address in the result.
        /// </summary>
        protected override void OnDataSourceDemanded(EventArgs e)
        {
            var guids = GetGuidsFromBulkCandidates("PersonID") ?? new List<Guid>();
            var countries = WorldCountry.GetCountriesAsDictionary();
            var country = CompanyCountry.GetValue();
            var labels = new List<MailingLabel>();
            // The three null arguments sit where the people reports pass the caller's
            // ApplicationRoleCode, ApplicationRoleTypeID and HasUser, so this call gives no value
            // for any of them.
            var people = Person.App.GetListWithAddressesThatReceiveMailFull(guids.Distinct().ToList(), null, null, null, CreateModifier()).PagedData;
            // People are ordered by last name, then first name: Ann Lee, then Bo Lee, then Al
            // Moss.
            foreach (var person in people.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname))
            {
                // A null address collection is skipped, and an empty one adds no labels either.
                if (person.Addresses == null) continue;
                foreach (AddressJoin.Composite address in person.Addresses)
                {
                    // string.Format turns a null name part into an empty string, so a person with
                    // only Lastname "Lee" is named " Lee".
                    labels.Add(new MailingLabel
                    {
                        Greeting = address.Greeting,
                        Name = string.Format("{0} {1}", person.Firstname, person.Lastname),
                        Address = AddressHelper.MakeAddressForReport(address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, country, countries),
                        Address1 = address.Address1,
                        Address2 = address.Address2,
                        City = address.City,
                        Region = address.Region,
                        PostalCode = address.PostalCode,
                        CountryCode = address.CountryCode,
                        AddressID = address.AddressID,
                        Firstname = person.Firstname,
                        Lastname = person.Lastname
                    });
                }
            }
            CheckEmptyReport(labels);
            this.DataSource = labels;
        }
    }

    /// <summary>
    /// These four subclasses add no members; each is the profile builder or the member builder
    /// under another type name.
    /// </summary>
    public class DonorProfileAdvancedComparisonByDonorProfileMailingLabels : DonorProfileSelectionMailingLabels { }
    public class TopDonorsByDonorProfilesReportMailingLabels : DonorProfileSelectionMailingLabels { }
    public class DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels : DonorProfileMemberSelectionMailingLabels { }
    public class TopDonorsByDonorProfileMembersReportMailingLabels : DonorProfileMemberSelectionMailingLabels { }
}

// The donation reports' grid views name these labels through Galsanex.Platform.Application.Reporting.
namespace Galsanex.Platform.Application.Reporting
{
    using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.DonationReports;

    public class DonationSummaryByDonorProfileMailingLabels : DonorProfileSelectionMailingLabels { }
    /// <summary>
    /// The ReportNew prefix is needed because the bare name would resolve to this same class in
    /// this namespace, and a class cannot derive from itself.
    /// </summary>
    public class DonorProfileAdvancedComparisonByDonorProfileMailingLabels : ReportNew.MailingLabels.DonationReports.DonorProfileAdvancedComparisonByDonorProfileMailingLabels { }
    public class DonorProfileSYBUNTByDonorProfileMailingLabels : DonorProfileSelectionMailingLabels { }
    public class DonorProfilesRecencyReportByDonorProfileMailingLabels : DonorProfileSelectionMailingLabels { }

    public class DonationSummaryByDonorProfileMemberMailingLabels : DonorProfileMemberSelectionMailingLabels { }
    /// <summary>
    /// Qualified for the same reason as the profile version above.
    /// </summary>
    public class DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels : ReportNew.MailingLabels.DonationReports.DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels { }
    public class DonorProfileSYBUNTByDonorProfileMemberMailingLabels : DonorProfileMemberSelectionMailingLabels { }
    public class DonorProfilesRecencyReportByDonorProfileMemberMailingLabels : DonorProfileMemberSelectionMailingLabels { }

    public class DonationSummaryByPersonMailingLabels : PersonSelectionMailingLabels { }
}

// The top donors by person grid view names its labels through the donation report wrappers' namespace.
namespace Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports
{
    /// <summary>
    /// Reuses the person builder unchanged, so top donors by person get one label per person per
    /// address.
    /// </summary>
    public class TopDonorsByPersonReportMailingLabels : Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.DonationReports.PersonSelectionMailingLabels { }
}
