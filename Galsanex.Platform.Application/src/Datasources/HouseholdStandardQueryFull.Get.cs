/*
 * Builds one HouseholdDatasourceShape per address that has people joined to it. Get narrows the
 * modifier's address search, then for each address runs its own queries on one data context:
 * residents, guardian and student IDs, default emails, phones and enrollments. It joins those
 * lists in memory into names, contact fields and program labels. Rows keep the address query's
 * order, minus households dropped by the Do Not Solicit rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources {
    public partial class HouseholdStandardQueryFull {

        /// <summary>
        /// One row per household: an address that people are joined to. With Selected given, only
        /// those addresses; otherwise every address the modifier's search finds. Guardians are
        /// the residents with an active guardian role, wards the residents who are students, each
        /// listed by last name then first name; the first two guardians also get fields of their
        /// own. An "IncludeDoNotSolicit" parameter of false leaves out every household in which
        /// a resident is marked Do Not Solicit.
        /// </summary>
        public static List<HouseholdDatasourceShape> Get(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {
            // A null Parameters counts as including every household; otherwise the flag is read
            // with true passed as the fallback value.
            bool includeDoNotSolicit = Parameters == null || Parameters.GetValueOr<bool>("IncludeDoNotSolicit", true);
            // Address joins carry the system class of their parent, so this ID keeps only joins
            // whose parent is a person.
            int person_scid = new Person().GetSystemClassId();
            Guid? currentTermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue();
            Guid? workingTermID = ClientSettingBase<Guid?, WorkingTerm>.GetValue();
            // Read once, so every row carries the same current date however long the loop takes.
            DateTime now = ClientSettingsHelper.ClientNow();
            var ret = new List<HouseholdDatasourceShape>();

            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString())) {
                // The Any keeps only addresses with at least one person join.
                var addresses = Address.App.search_query(ctx, modifier)
                    .Where(a => ctx.tw_AddressJoins.Any(aj => aj.AddressID == a.AddressID && aj.ParentSystemClassID == person_scid));
                // A null or empty Selected leaves the search result as it is.
                if (Selected != null && Selected.Count > 0)
                    addresses = addresses.Where(a => Selected.Contains(a.AddressID));

                // ToList reads the addresses before the loop starts. Each address then costs one
                // residents query, and each household that is kept costs five more queries plus
                // one metadata call.
                foreach (var address in addresses.ToList()) {
                    // This name order carries through to guardians and wards, so it decides which
                    // guardians fill slots 1 and 2.
                    var residents = (from aj in ctx.tw_AddressJoins
                                     join p in ctx.tw_Persons on aj.ParentID equals p.PersonID
                                     where aj.AddressID == address.AddressID && aj.ParentSystemClassID == person_scid
                                     orderby p.Lastname, p.Firstname
                                     select p).ToList();
                    // The check runs after the residents are loaded: one flagged resident drops
                    // the whole household, and no further queries run for it.
                    if (!includeDoNotSolicit && residents.Any(p => p.DoNotSolicit))
                        continue;
                    var ids = residents.Select(p => p.PersonID).ToList();
                    // Distinct keeps a person with several active guardian records from appearing
                    // twice.
                    var guardianIDs = ctx.tw_Guardians.Where(g => ids.Contains(g.PersonID) && g.Active).Select(g => g.PersonID).Distinct().ToList();
                    var studentIDs = ctx.tw_Students.Where(s => ids.Contains(s.PersonID)).Select(s => s.PersonID).Distinct().ToList();
                    // If a person has several default emails, the first one returned is the one
                    // used below.
                    var emails = ctx.tw_EmailAddresses.Where(e => ids.Contains(e.ParentID) && e.Default).Select(e => new { e.ParentID, e.Email }).ToList();
                    // The inner joins drop phone joins that lack a number or a type row.
                    var phones = (from pj in ctx.tw_PhoneNumberJoins
                                  join n in ctx.tw_PhoneNumbers on pj.PhoneNumberID equals n.PhoneNumberID
                                  join t in ctx.tw_PhoneNumberTypes on pj.PhoneNumberTypeID equals t.PhoneNumberTypeID
                                  where ids.Contains(pj.ParentID)
                                  select new { pj.ParentID, pj.Default, n.Number, t.Title }).ToList();
                    // The term filter for these enrollments is applied later, in memory, by
                    // wardWithProgram.
                    var programs = (from e in ctx.tw_Enrollments
                                    where ids.Contains(e.tw_Admission.tw_Student.PersonID)
                                    select new { e.tw_Admission.tw_Student.PersonID, e.tw_TermJoinProgram.TermID, e.tw_TermJoinProgram.tw_Program.Title }).ToList();

                    // Trim removes the space that a missing name part leaves: a null first name
                    // and "Lee" give " Lee", then "Lee". Home and Work take the first number whose
                    // type title contains that word, matched case-sensitively.
                    var guardians = residents.Where(p => guardianIDs.Contains(p.PersonID)).Select(p => new {
                        Person = p,
                        Name = (p.Firstname + " " + p.Lastname).Trim(),
                        Email = emails.Where(e => e.ParentID == p.PersonID).Select(e => e.Email).FirstOrDefault(),
                        Phone = phones.Where(n => n.ParentID == p.PersonID && n.Default).Select(n => n.Number).FirstOrDefault(),
                        Home = phones.Where(n => n.ParentID == p.PersonID && n.Title != null && n.Title.Contains("Home")).Select(n => n.Number).FirstOrDefault(),
                        Work = phones.Where(n => n.ParentID == p.PersonID && n.Title != null && n.Title.Contains("Work")).Select(n => n.Number).FirstOrDefault()
                    }).ToList();
                    // A resident who is both a guardian and a student appears in both lists.
                    var wards = residents.Where(p => studentIDs.Contains(p.PersonID)).ToList();
                    // Finds the ward's first program in the given term and appends it in
                    // parentheses, e.g. "Ann Lee (Grade 3)"; with no program the bare name is
                    // returned.
                    Func<tw_Person, Guid?, string> wardWithProgram = (w, termID) => {
                        var program = programs.Where(x => x.PersonID == w.PersonID && x.TermID == termID).Select(x => x.Title).FirstOrDefault();
                        var name = (w.Firstname + " " + w.Lastname).Trim();
                        return string.IsNullOrEmpty(program) ? name : name + " (" + program + ")";
                    };
                    // ElementAtOrDefault gives null when the household has fewer guardians, so the
                    // g1?/g2? fields below come out null instead of throwing.
                    var g1 = guardians.ElementAtOrDefault(0);
                    var g2 = guardians.ElementAtOrDefault(1);

                    // FullInfo shows each guardian's email and default phone, skipping empty ones:
                    // a guardian with only a phone gives "Ann Lee (555-0100)", and one with
                    // neither gives "Bob Lee ()". Guardians past the second appear only in the
                    // joined lists. MetaDataQuery comes from a call that is not passed ctx.
                    ret.Add(new HouseholdDatasourceShape {
                        AddressID = address.AddressID,
                        CurrentDate = now.ToShortDateString(),
                        CurrentDateLong = now.ToLongDateString(),
                        AddressFamilySalutation = address.ActualFamilySalutation,
                        AddressSalutationFirstname = address.ActualSalutationFirstname,
                        AddressSalutationLastname = address.ActualSalutationLastname,
                        AddressHouseholdGreeting = address.ActualGreeting,
                        AddressLine1 = address.Address1,
                        AddressLine2 = address.Address2,
                        City = address.City,
                        Region = address.Region,
                        PostalCode = address.PostalCode,
                        CountryCode = address.CountryCode,
                        DoNotPublish = address.DoNotPublish,
                        HouseholdGuardians = string.Join(", ", guardians.Select(g => g.Name)),
                        HouseholdGuardiansFullInfo = string.Join("; ", guardians.Select(g => g.Name + " (" + string.Join(", ", new[] { g.Email, g.Phone }.Where(s => !string.IsNullOrEmpty(s))) + ")")),
                        HouseholdGuardian1FirstName = g1?.Person.Firstname,
                        HouseholdGuardian1LastName = g1?.Person.Lastname,
                        HouseholdGuardian1Gender = g1?.Person.Gender,
                        HouseholdGuardian1DefaultEmail = g1?.Email,
                        HouseholdGuardian1DefaultPhone = g1?.Phone,
                        HouseholdGuardian1HomePhone = g1?.Home,
                        HouseholdGuardian1WorkPhone = g1?.Work,
                        HouseholdGuardian2FirstName = g2?.Person.Firstname,
                        HouseholdGuardian2LastName = g2?.Person.Lastname,
                        HouseholdGuardian2Gender = g2?.Person.Gender,
                        HouseholdGuardian2DefaultEmail = g2?.Email,
                        HouseholdGuardian2DefaultPhone = g2?.Phone,
                        HouseholdGuardian2HomePhone = g2?.Home,
                        HouseholdGuardian2WorkPhone = g2?.Work,
                        HouseholdWards = string.Join(", ", wards.Select(w => (w.Firstname + " " + w.Lastname).Trim())),
                        HouseholdWardsWithCurrentPrograms = string.Join(", ", wards.Select(w => wardWithProgram(w, currentTermID))),
                        HouseholdWardsWithWorkingTermPrograms = string.Join(", ", wards.Select(w => wardWithProgram(w, workingTermID))),
                        MetaDataQuery = MetaDataValue.App.GetByParentID(address.AddressID).PagedData.Cast<MetaDataValue>().ToList()
                    });
                }
            }
            return ret;
        }
    }
}
