/*
 * Finds one page of people and fills in their export fields. BuildFullQuery and the optional
 * PersonIDs narrow the query, and the modifier produces the page. Four more queries then load
 * addresses, emails, phones and tags for that page's IDs only. The rows are matched to each person
 * in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person
    {
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Full, Guid, App>
        {
            /// <summary>
            /// People for the person export datasources: the role and user filters of
            /// BuildFullQuery, narrowed to PersonIDs when any are given, with the default
            /// address's lines, every email address, the cell, work and home numbers and the tag
            /// names filled in on each row of the page.
            /// </summary>
            public static PagedResult<Full> SearchExport(List<Guid> PersonIDs, QueryModifier modifier, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var query = BuildFullQuery(ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser);
                    // A null or empty PersonIDs list leaves the query unnarrowed; it does not
                    // produce an empty result.
                    if (PersonIDs != null && PersonIDs.Count > 0)
                        query = query.Where(x => PersonIDs.Contains(x.PersonID));
                    var result = query.Apply(ctx, modifier);

                    // Keying the four lookups on this page's IDs means each runs once per page
                    // instead of once per person. Each one is materialized with ToList before the
                    // context is disposed.
                    var ids = result.PagedData.Select(x => x.PersonID).ToList();
                    var addresses = (from aj in ctx.tw_AddressJoins
                                     join a in ctx.tw_Addresses on aj.AddressID equals a.AddressID
                                     where ids.Contains(aj.ParentID) && aj.Default
                                     select new { aj.ParentID, a }).ToList();
                    // The type title comes from a subquery, so an email with no matching type
                    // still appears, with a null Type.
                    var emails = (from e in ctx.tw_EmailAddresses
                                  where ids.Contains(e.ParentID)
                                  select new { e.ParentID, e.Email, e.Default, Type = ctx.tw_EmailTypes.Where(t => t.EmailTypeID == e.EmailTypeID).Select(t => t.Title).FirstOrDefault() }).ToList();
                    var phones = (from pj in ctx.tw_PhoneNumberJoins
                                  join p in ctx.tw_PhoneNumbers on pj.PhoneNumberID equals p.PhoneNumberID
                                  join t in ctx.tw_PhoneNumberTypes on pj.PhoneNumberTypeID equals t.PhoneNumberTypeID
                                  where ids.Contains(pj.ParentID)
                                  select new { pj.ParentID, p.Number, t.Title }).ToList();
                    var tags = (from tj in ctx.tw_TagJoins
                                join t in ctx.tw_Tags on tj.TagID equals t.TagID
                                where ids.Contains(tj.ParentID)
                                select new { tj.ParentID, t.Name }).ToList();

                    foreach (var person in result.PagedData)
                    {
                        // Only default address links are loaded. If a person has more than one,
                        // the first returned is used. With none, the address fields keep whatever
                        // value they already had.
                        var address = addresses.Where(x => x.ParentID == person.PersonID).Select(x => x.a).FirstOrDefault();
                        if (address != null)
                        {
                            person.AddressLine1 = address.Address1;
                            person.AddressLine2 = address.Address2;
                            person.City = address.City;
                            person.Region = address.Region;
                            person.PostalCode = address.PostalCode;
                            person.CountryCode = address.CountryCode;
                        }
                        // Sorting by Default descending puts the default address first. For
                        // example, default b@x and other a@x give "b@x, a@x". An email with a type
                        // of "Work" appears as "Work: a@x", and one with a null or empty type
                        // appears as the bare address.
                        var personEmails = emails.Where(x => x.ParentID == person.PersonID).OrderByDescending(x => x.Default).ToList();
                        person.AllEmailAddresses = string.Join(", ", personEmails.Select(x => x.Email));
                        person.AllEmailAddressesWithType = string.Join(", ", personEmails.Select(x => string.IsNullOrEmpty(x.Type) ? x.Email : x.Type + ": " + x.Email));
                        // Phones with a null type title are dropped so that the Contains checks
                        // below cannot throw. The checks are case-sensitive, and each number slot
                        // takes the first match or null. One title can fill more than one slot.
                        var personPhones = phones.Where(x => x.ParentID == person.PersonID && x.Title != null).ToList();
                        person.CellPhoneNumber = personPhones.Where(x => x.Title.Contains("Cell") || x.Title.Contains("Mobile")).Select(x => x.Number).FirstOrDefault();
                        person.WorkPhoneNumber = personPhones.Where(x => x.Title.Contains("Work")).Select(x => x.Number).FirstOrDefault();
                        person.HomePhoneNumber = personPhones.Where(x => x.Title.Contains("Home")).Select(x => x.Number).FirstOrDefault();
                        // Tag names are sorted alphabetically and kept if duplicated. A person
                        // with no tags gets an empty string.
                        person.TagStringList = string.Join(", ", tags.Where(x => x.ParentID == person.PersonID).Select(x => x.Name).OrderBy(x => x));
                    }
                    return result;
                }
            }
        }
    }
}
