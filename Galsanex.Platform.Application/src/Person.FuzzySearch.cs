/*
 * Searches people by partial first and last name and ranks each match by how many of its stored
 * email addresses, phone numbers and addresses agree with the given contact details. A single LINQ
 * query builds the name filter, a per-person confidence score and the ordering, and the query runs
 * against a new data context. That context is then handed, with the query, to Apply to produce the
 * paged result.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Data;
using System.Transactions;
using System.Linq.Expressions;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Admin;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib;
using System.Drawing;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IFilterable, IFilterQualifier, ITaskable, IEmailable, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITitleExpression<tw_Person>
	{
		public partial class App : GalsanexCrudApplicationLogic<Person, Data.tw_Person, Full, Guid, Person.App> 
		{
            /// <summary>
            /// A null contact argument adds nothing to the score. Names are matched as substrings,
            /// not exactly.
            /// </summary>
            public static PagedResult<Full> FuzzySearch(string Firstname, string Lastname, string Address1, string City, string Region, string PostalCode, string EmailAddress, string PhoneNumber)
            {
                // The query is deferred and bound to this context, so it is passed to Apply inside
                // the using block, before the context is disposed.
                using (var ctx = NewDataContext)
                {
                    // Confidence adds up three counts: email rows equal to EmailAddress, phone
                    // numbers containing PhoneNumber, and addresses matching every non-null
                    // address field. For example, one matching email plus two addresses in the
                    // given City, with the other address arguments null, gives 1 + 0 + 2 = 3.
                    // Duplicate matching rows each count.
                    var x = (from p in ctx.tw_Persons
                             let confidence = (EmailAddress == null ? 0 : ctx.tw_EmailAddresses.Where(ea => ea.ParentID == p.PersonID && ea.Email == EmailAddress).Count())
                                 + (PhoneNumber == null ? 0 : (from ph in ctx.tw_PhoneNumbers
                                                               join phj in ctx.tw_PhoneNumberJoins on ph.PhoneNumberID equals phj.PhoneNumberID
                                                               where phj.ParentID == p.PersonID && ph.Number.Contains(PhoneNumber)
                                                               select phj).Count())
                                 + ((Address1 == null && City == null && Region == null && PostalCode == null) ? 0 : (from a in ctx.tw_Addresses
                                                                                                                     join aj in ctx.tw_AddressJoins on a.AddressID equals aj.AddressID
                                                                                                                     where aj.ParentID == p.PersonID
                                                                                                                         && (Address1 == null || a.Address1 == Address1)
                                                                                                                         && (City == null || a.City == City)
                                                                                                                         && (Region == null || a.Region == Region)
                                                                                                                         && (PostalCode == null || a.PostalCode == PostalCode)
                                                                                                                     select aj).Count())
                             where p.Firstname.Contains(Firstname) && p.Lastname.Contains(Lastname)
                             orderby confidence descending
                             select new Full(p)
                             {
                                 // Copies the computed score onto the result so callers can see
                                 // why the rows are in this order.
                                 Confidence = confidence
                             });
                    // Apply receives the query already sorted by descending confidence, and null
                    // for its second argument.
                    return x.Apply(ctx, null);
                }
            }
        } 
	}
}
