/*
 * Runs a paged search that returns the full view of people, optionally narrowed by application
 * role code, role type ID and whether a user is linked. One data context is opened per call, the
 * query is built against it and then paged.
 */
using System;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.MailChimp.Lib;
using System.Data.SqlClient;
using System.Data.Sql;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application;


namespace Galsanex.Platform.Application
{

#region TRAITS
#endregion

    public partial class Person :
        GalsanexPlatformObject<Person, Data.tw_Person>,
         ITaskable
        ,IEmailable
        ,IFilterable
        ,IFilterQualifier
        ,IInvoiceOwner
        ,ITitleExpression<Data.tw_Person>
        ,IParentFinderTitleExpression<Data.tw_Person>
    {


        public partial class App : GalsanexCrudApplicationLogic<Person, Data.tw_Person,Person.Full, Guid, Person.App>
        {

            /// <summary>
            /// Each optional filter defaults to null and is passed unchanged to BuildFullQuery with
            /// the modifier.
            /// </summary>
            public static Common.Lib.PagedResult<Person.Full> SearchFull
            (
                Common.Lib.QueryModifier modifier,
                string					ApplicationRoleCode		= null,
                Nullable<Guid>			ApplicationRoleTypeID	= null,
                Nullable<bool>			HasUser					= null
            )
            {
                // The context is disposed when this block ends, so the query is built and applied
                // within it.
                using (var context = NewDataContext)
                {
                    var query = BuildFullQuery(context, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser);
                    // Apply is given the same context and the same modifier used to build the
                    // query, and returns its paged result before the context is disposed.
                    return query.Apply(context, modifier);
                }
            }
        }
    }
}
