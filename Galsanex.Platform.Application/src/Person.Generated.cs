/*
 * Builds a set of named projections over person rows: display names plus each person's default
 * address, email and phone. Each entry is an expression keyed by its name, and the address, email
 * and phone entries query tables of the given data context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Data.Linq;
using NHunspell;


namespace Galsanex.Platform.Application
{
    public partial class Person
    {

        public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Galsanex.Platform.Application.Person, Galsanex.Platform.Application.Data.tw_Person, Person.Full, System.Guid, Person.App>
        {
            /// <summary>
            /// The returned expressions capture Context, so they belong to the context passed in.
            /// </summary>
            public override Dictionary<string, Expression<Func<Galsanex.Platform.Application.Data.tw_Person, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var selections = new Dictionary<String, Expression<Func<Galsanex.Platform.Application.Data.tw_Person, Object>>>();

                // Produces "Lastname, Firstname", e.g. Lastname "Smith" and Firstname "Ann" give
                // "Smith, Ann".
                selections.Add("Name", x => x.Lastname + ", " + x.Firstname);
				// Reverses the order without a comma, giving "Ann Smith".
				selections.Add("SearchName", x => x.Firstname + " " + x.Lastname);

                // Picks join rows flagged Default for this person, matches each to its address row
                // by AddressID and wraps the first match in an Address. The result is null when no
                // default join row exists.
                selections.Add("DefaultAddress", x => Context.GetTable<Galsanex.Platform.Application.Data.tw_AddressJoin>()
                    .Where(aj => aj.ParentID == x.PersonID && aj.Default)
                    .GroupJoin(Context.GetTable<Galsanex.Platform.Application.Data.tw_Address>(), aj => aj.AddressID, a => a.AddressID, (aj, list) => list.Select(a => new Address(a)).FirstOrDefault())
                    .FirstOrDefault());
                // Formats as "Address1 Address2, City, Region PostalCode". An empty or null
                // Address2 is dropped with its space, and null parts become empty, e.g. Region
                // null gives "1 Main St, Springfield,  12345".
                selections.Add("DefaultAddressTitle", x => Context.GetTable<Galsanex.Platform.Application.Data.tw_AddressJoin>()
                    .Where(aj => aj.ParentID == x.PersonID && aj.Default)
                    .GroupJoin(Context.GetTable<Galsanex.Platform.Application.Data.tw_Address>(), aj => aj.AddressID, a => a.AddressID, (aj, list) => list.Select(a => a.Address1 + (a.Address2 != null && a.Address2 != "" ? " " + a.Address2 : "") + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "")).FirstOrDefault())
                    .FirstOrDefault());
                // Email rows hold the ParentID themselves, so no join table is needed.
                selections.Add("DefaultEmailAddressTitle", x => Context.GetTable<Galsanex.Platform.Application.Data.tw_EmailAddress>()
                    .Where(ej => ej.ParentID == x.PersonID && ej.Default)
                    .Select(ej => ej.Email)
                    .FirstOrDefault());
                // Phone numbers, like addresses, go through a join table to find the number.
                selections.Add("DefaultPhoneNumberTitle", x => Context.GetTable<Galsanex.Platform.Application.Data.tw_PhoneNumberJoin>()
                    .Where(pj => pj.ParentID == x.PersonID && pj.Default)
                    .GroupJoin(Context.GetTable<Galsanex.Platform.Application.Data.tw_PhoneNumber>(), pj => pj.PhoneNumberID, p => p.PhoneNumberID, (pj, list) => list.Select(p => p.Number).FirstOrDefault())
                    .FirstOrDefault());
                return selections;
            }
        }
    }
}
