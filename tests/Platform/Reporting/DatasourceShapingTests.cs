/*
 * Exercises the in-memory shaping steps of four report datasources on rows built in the test. Each
 * test constructs source objects and calls the datasource's shaping entry point: Create,
 * ApplyAdditionalInfo or PostProcessing. It then checks the flattened strings that step produces,
 * covering sorting, joining lists with a given separator, address and phone formatting, English
 * name lists, and spreading related people into numbered columns.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReportsV2.RoleSummaries;
using JalmeVo.APIs.Reports.Development;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>The datasources' own shaping of rows made here (the queries before it need a database).</summary>
    public class DatasourceShapingTests
    {
        [Fact]
        public void RoleSummaryDonorRowsAreSortedByNameWithTheirListsJoined()
        {
            var donors = new List<RoleSummaryByDonor>
            {
                new RoleSummaryByDonor
                {
                    Firstname = "Zoe", Lastname = "Young", RolesCountedToward = new List<Role> { new Role { Title = "Parent" }, new Role { Title = "Alumnus" } },
                    Tags = new List<string> { "vip", "board" }, Address = new JalmeVo.Modules.People.Addresses.Basic { AddressLine1 = "1 Elm St", City = "Springfield" },
                    PhoneNumber = new JalmeVo.Modules.People.PhoneNumbers.Basic { PhoneNumber = "555-0100", Extension = "12" }
                },
                new RoleSummaryByDonor { Firstname = "Ann", Lastname = "Adams", Address = new JalmeVo.Modules.People.Addresses.Basic { City = "Shelbyville" } }
            };

            // The three null arguments pass no further inputs, so the result comes from the donor
            // list and default parameters alone.
            var rows = RoleSummaryByDonors.Create(new RoleSummary.Parameters(), donors, null, null, null);

            // The input order was Young then Adams, and the output is ordered by last name, so
            // Adams comes first.
            Assert.Equal(new[] { "Adams", "Young" }, rows.ConvertAll(x => x.Lastname));
            // A donor with no roles gives null, not an empty string.
            Assert.Null(rows[0].RolesCounted);
            Assert.Null(rows[0].FullAddress); // no street line: the address is left off
            // Role titles are sorted before joining, so Parent then Alumnus becomes "Alumnus,
            // Parent". Tags are sorted too but joined with a bare semicolon.
            Assert.Equal("Alumnus, Parent", rows[1].RolesCounted);
            Assert.Equal("board;vip", rows[1].DonorTags);
            Assert.Equal("1 Elm St, Springfield", rows[1].FullAddress);
            // The extension follows the number after " x".
            Assert.Equal("555-0100 x12", rows[1].Phone);
        }

        [Fact]
        public void DonorProfileRowsListEachMembersTagsAndRolesByName()
        {
            var row = new TopDonorsByDonorProfileQueryVersion2();
            InfoHelper.ApplyAdditionalInfo(row, new List<ProfileMember>
            {
                new ProfileMember { Firstname = "Ann", Lastname = "Lee", Tags = new List<string> { "b", "a" }, Roles = new List<string> { "Parent", "Donor", "Parent" } },
                new ProfileMember { Company = "Acme", Roles = new List<string> { "Sponsor" }, CurrentlyEnrolledPrograms = new List<string> { "G5", "G6" } }
            });

            // Each member's list is sorted and prefixed with the member's full name and a colon,
            // so tags b, a become "Ann Lee: a;b".
            Assert.Equal("Ann Lee: a;b", row.DonorTags);
            // Roles are de-duplicated and sorted, so Parent, Donor, Parent gives Donor;Parent.
            // Members are joined by a comma and a space, and a member without first and last names
            // is labelled by company.
            Assert.Equal("Ann Lee: Donor;Parent, Acme: Sponsor", row.DonorRoles);
            // The first member has no programs and is left out. The company's programs are joined
            // by a bare comma.
            Assert.Equal("Acme: G5,G6", row.CurrentlyEnrolledPrograms);
        }

        [Fact]
        public void LeadApplicationExportJoinsGuardianNamesAndCopiesTheAddress()
        {
            // Builds a row whose guardians carry only first names, one guardian per name given.
            Func<string[], LeadApplicationGuardianPersonQuery> lead = names => new LeadApplicationGuardianPersonQuery
            {
                AllGuardians = new List<LeadApplicationGuardianPersonQuery.RelatedPersonItem>(Array.ConvertAll(names, n => new LeadApplicationGuardianPersonQuery.RelatedPersonItem { FirstName = n }))
            };
            var rows = new List<LeadApplicationGuardianPersonQuery> { lead(new[] { "Ann" }), lead(new[] { "Ann", "Bob" }), lead(new[] { "Ann", "Bob", "Cy" }) };
            rows[0].AddressQuery = new Address { Address1 = "1 Elm St", City = "Springfield", Region = "IL", PostalCode = "62701" };

            var shaped = new LeadApplicationGuardianPersonQuery().PostProcessing(rows);

            // Names join as an English list: one name stands alone, two are joined with "and", and
            // three or more get commas with a serial comma before "and".
            Assert.Equal(new[] { "Ann", "Ann and Bob", "Ann, Bob, and Cy" }, shaped.ConvertAll(x => x.LeadGuardianFirstNames));
            Assert.Equal("1 Elm St", shaped[0].LeadDefaultAddressLine1);
            Assert.Equal("Springfield", shaped[0].City);
            Assert.Contains("Springfield", shaped[0].PersonAddress);
            // Only the first row was given an address, so the other rows keep their address
            // columns null.
            Assert.Null(shaped[1].LeadDefaultAddressLine1);
        }

        [Fact]
        public void LeadApplicationExportSpreadsTheFirstTwoRelatives()
        {
            var rows = new List<LeadApplicationQuery>
            {
                new LeadApplicationQuery { AllRelatives = new List<LeadApplicationQuery.RelatedPersonItem>
                {
                    new LeadApplicationQuery.RelatedPersonItem { FirstName = "Ann", LastName = "Lee", Relationship = "Mother", Address1 = "1 Elm St", City = "Springfield", DefaultEmailAddress = "ann@example.org", IsLegalGuardian = true, CanReceiveCommunication = true },
                    new LeadApplicationQuery.RelatedPersonItem { FirstName = "Bob", LastName = "Lee", Relationship = "Uncle", DefaultPhoneNumber = "555-0100" }
                } },
                new LeadApplicationQuery()
            };

            var shaped = new LeadApplicationQuery().PostProcessing(rows);

            // Relative 1 is the first related person in list order, and that person's address
            // parts are joined with a comma and a space.
            Assert.Equal(new[] { "Ann", "Lee", "Mother", "ann@example.org", "1 Elm St, Springfield" }, new[] { shaped[0].Relative1Firstname, shaped[0].Relative1Lastname, shaped[0].Relative1Relationship, shaped[0].Relative1Email, shaped[0].Relative1Address });
            Assert.True(shaped[0].Relative1IsGuardian && shaped[0].Relative1CanReceiveCommunication);
            Assert.Equal(new[] { "Bob", "Uncle", "555-0100" }, new[] { shaped[0].Relative2Firstname, shaped[0].Relative2Relationship, shaped[0].Relative2PhoneNumber });
            // A flag not set on the second relative stays false in its numbered column.
            Assert.False(shaped[0].Relative2IsGuardian);
            // A row with no relatives leaves its relative columns null, as checked here on the
            // first name.
            Assert.Null(shaped[1].Relative1Firstname);
        }
    }
}
