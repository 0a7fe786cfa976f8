/*
 * Builds a school directory grouped by household from the rows of ByTermThenProgramQuery.
 * Validation requires a school year or a term. Run fetches the directory rows, then loads every
 * address they reference in one database query. It groups the rows by household address, or by
 * student when a row has none, and turns each group into one entry. The entries are sorted by the
 * last name taken from each group's first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    /// <summary>
    /// Uses ByTermThenProgramQuery's parameter type so the same input can be handed straight to
    /// that query in Run.
    /// </summary>
    public class ByLastnameQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, DirectoryByLastNameHousehold>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            // Starts from Success and only adds errors, so a result with no errors means the
            // parameters are valid.
            var results = ValidationResultCollection.Success;

            // Either a school year or a term satisfies this, and both may be set. The error is
            // always keyed to TermID.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue)
                results.AddResult("TermID", "Please select a school year or term!");

            return results;
        }

        /// <summary>
        /// One entry per household (the student's home address, else a relative's) of the
        /// directory rows (ByTermThenProgramQuery), by last name: its students and the guardians
        /// with their emails and phones (all of them when ShowAllPhones, else the primary one).
        /// </summary>
        public override List<DirectoryByLastNameHousehold> Run(ByTermThenProgramQuery.Parameters Parameters)
        {
            // Runs the directory query with the caller's parameters unchanged; every later step
            // works on these in-memory rows.
            var rows = new ByTermThenProgramQuery().Run(Parameters);
            // Rows without a household address are skipped here. Distinct keeps the Contains list
            // on the next query to one entry per address.
            List<Guid> address_ids = rows.Where(x => x.HouseholdAddressID.HasValue).Select(x => x.HouseholdAddressID.Value).Distinct().ToList();
            Dictionary<Guid, tw_Address> addresses;
            // The addresses are materialized into a dictionary before the context is disposed, so
            // the grouping below needs no open connection.
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
                addresses = ctx.tw_Addresses.Where(a => address_ids.Contains(a.AddressID)).ToDictionary(a => a.AddressID);
            // The key falls back to StudentID, so a student with no household address becomes a
            // household of their own.
            return rows.GroupBy(x => x.HouseholdAddressID ?? x.StudentID).Select(household =>
            {
                // The first row alone supplies the last name, address display and salutation. A
                // household whose students have different last names is filed under that row's
                // name.
                var first = household.First();
                // Rows with no household address get a null address, which later yields AddressID
                // Guid.Empty and a null FamilySalutation.
                tw_Address address = first.HouseholdAddressID.HasValue ? addresses[first.HouseholdAddressID.Value] : null;
                // For example, "smith" gives LastNameInitial "S" and LastNameUpper "SMITH". A
                // non-empty FamilySalutationOverride wins over FamilySalutation. Students and
                // guardians are each de-duplicated by ID, keeping the first row. With
                // ShowAllPhones, a guardian with home and work numbers but no cell number gets two
                // phone entries.
                return new DirectoryByLastNameHousehold
                {
                    LastName = first.StudentLastName, LastNameInitial = string.IsNullOrEmpty(first.StudentLastName) ? "" : first.StudentLastName.Substring(0, 1).ToUpper(),
                    LastNameUpper = (first.StudentLastName ?? "").ToUpper(), AddressID = address == null ? Guid.Empty : address.AddressID,
                    AddressDisplay = first.StudentAddressDisplay ?? first.ParentAddressDisplay,
                    FamilySalutation = address == null ? null : (string.IsNullOrEmpty(address.FamilySalutationOverride) ? address.FamilySalutation : address.FamilySalutationOverride),
                    Students = household.GroupBy(x => x.StudentID).Select(x => x.First()).Select(x => new DirectoryByLastNameStudent
                    {
                        Firstname = x.StudentFirstName, Lastname = x.StudentLastName, ProgramTitle = x.ProgramTitle,
                        DateOfBirth = Parameters.ShowStudentBirthday && x.StudentDob.HasValue ? x.StudentDob.Value.ToShortDateString() : null
                    }).ToList(),
                    Parents = household.Where(x => x.ParentID.HasValue && x.IsGuardian).GroupBy(x => x.ParentID).Select(x => x.First()).Select(x => new DirectoryByLastNameParent
                    {
                        PersonID = x.ParentID.Value, Firstname = x.ParentFirstName, Lastname = x.ParentLastName, NameDisplay = x.ParentTitle,
                        Emails = new[] { x.ParentPrimaryEmail }.Where(e => !string.IsNullOrEmpty(e)).Select(e => new DirectoryByLastNameEmailOrPhone { Display = e }).ToList(),
                        Phones = (Parameters.ShowAllPhones ? new[] { x.HomePhoneNumber, x.CellPhoneNumber, x.WorkPhoneNumber } : new[] { x.ParentPrimaryPhone })
                            .Where(p => !string.IsNullOrEmpty(p)).Select(p => new DirectoryByLastNameEmailOrPhone { Display = p }).ToList()
                    }).ToList()
                };
            }).OrderBy(x => x.LastName).ToList();
        }
    }
}
