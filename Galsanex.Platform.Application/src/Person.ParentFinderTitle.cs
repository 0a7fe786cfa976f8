/*
 * Builds an expression that turns a person row into one search-friendly line: surname and first
 * name, then their default address, email and phone, then the name again in natural order. It is
 * returned as an expression tree over the given DataContext's tables, so the lookups can become
 * part of a larger query.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, tw_Person> ,IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// IParentFinderTitleExpression&lt;tw_Person&gt; reference.
        /// </summary>
        Expression<Func<tw_Person, string>> IParentFinderTitleExpression<tw_Person>.GetParentFinderTitleExpression(DataContext Context)
        {

            // Only the first default row of each kind is used. Missing parts fall back to a space
            // (address, email) or nothing (phone), so a person with no contacts gives "Doe, Jane
            // ,  ,  (Jane Doe)".
            return f => f.Lastname + ", " + f.Firstname
                        + " " + ((from aj in Context.GetTable<tw_AddressJoin>()
                                  where aj.ParentID == f.PersonID && aj.Default
                                  join a in Context.GetTable<tw_Address>() on aj.AddressID equals a.AddressID into list
                                  select list.Select(a => a.Address1 + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "")).FirstOrDefault()).FirstOrDefault() ?? " ")
                        + ", " + ((from ej in Context.GetTable<tw_EmailAddress>()
                                   where ej.ParentID == f.PersonID && ej.Default
                                   select ej.Email).FirstOrDefault() ?? " ")
                        + ", " + ((from pj in Context.GetTable<tw_PhoneNumberJoin>()
                                   where pj.ParentID == f.PersonID && pj.Default
                                   join p in Context.GetTable<tw_PhoneNumber>() on pj.PhoneNumberID equals p.PhoneNumberID into list
                                   select list.Select(p => p.Number).FirstOrDefault()).FirstOrDefault() ?? "")
                        + " (" + f.Firstname + " " + f.Lastname + ")";
        }
    }
}
