/*
 * Adds static helpers to Person.App for finding and creating people by related records. Two
 * methods return the people not linked to a given extended care session or multi-part form
 * instance, by excluding person IDs found in the matching join table. Others narrow the standard
 * Search by a HeardAboutID or MetaDataGroupID column filter, or create a new person with that ID
 * preset.
 */
using Microsoft.VisualBasic;

using System;
using System.Linq;
using System.Linq.Expressions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person,tw_Person>, IFilterable, IFilterQualifier, IEmailable, ITaskable, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITitleExpression<tw_Person>
    {
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>
        {
            public static PagedResult<Person.Full> GetNotInExtendedCareSession(Guid ExtendedCareSessionID, QueryModifier modifier = null)
            {
                 var q = new { ExtendedCareSessionID = ExtendedCareSessionID };

                using (var dc = Person.NewDataContext)
                {
                    // The join table comes from the same data context as the search query. The
                    // subquery keeps only this session's PersonIDs, and the outer Where drops any
                    // person whose ID appears there.
                    var table = ExtendedCareSessionJoinPerson.App.table(dc);
                    // Apply is called inside the using block, so it runs while dc is still open.
                    return search_query(dc, modifier)
                        .Where(a => !(from b in table
                                     where b.ExtendedCareSessionID == q.ExtendedCareSessionID
                                     select b.PersonID).Contains(a.PersonID)).Apply(dc, modifier);

                }
            }
            public static PagedResult<Person.Full> GetNotInMultiPartFormInstance(Guid MultiPartFormInstanceID, QueryModifier modifier = null)
            {
                 var q = new { MultiPartFormInstanceID = MultiPartFormInstanceID };

                using (var dc = Person.NewDataContext)
                {
                    // Same exclusion as for sessions, but against the multi-part form instance
                    // join table.
                    var table = MultiPartFormInstanceJoinPerson.App.table(dc);
                    return search_query(dc, modifier)
                        .Where(a => !(from b in table
                                     where b.MultiPartFormInstanceID == q.MultiPartFormInstanceID
                                     select b.PersonID).Contains(a.PersonID)).Apply(dc, modifier);

                }
            }
            public static PagedResult<Full> GetByHeardAboutID(Guid HeardAboutID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with a fresh one. A modifier passed in gets the
                // filter added to the caller's own object.
                modifier = modifier ?? new QueryModifier();
                // The filter names the column and its type as strings, with the Guid passed as
                // text.
                modifier.AddColumnFilter(new ColumnFilter("HeardAboutID", "System.Guid", HeardAboutID.ToString()));
                return Search(modifier);
            }
            public static Person NewWithHeardAboutID(Guid HeardAboutID)
            {
                // The new person is built through New with HeardAboutID supplied as a parameter.
                var person = New(new ParameterDictionary().AddTo("HeardAboutID", HeardAboutID));
                return person;
            }
            public static PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
            {
                // Same null handling as above, filtering on MetaDataGroupID instead.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));
                return Search(modifier);
            }
            public static Person NewWithMetaDataGroupID(Guid MetaDataGroupID)
            {
                var person = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
                return person;
            }
        }
    }
}
