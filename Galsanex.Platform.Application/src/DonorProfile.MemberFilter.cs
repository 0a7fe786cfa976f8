/*
 * Builds a system filter that returns the IDs of donor profiles linked through the join table to
 * people matching a chosen person filter. The query is returned unexecuted so the caller can
 * compose it further.
 */
using System;
using System.Linq;
using System.Data.Linq;

using Galsanex;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Galsanex.Common.Admin;


namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile>, IEmailable, IFilterable
    {
        public partial class SystemFilters
        {
            [SystemFilter(typeof(DonorProfile), CategoryTitle = "Profile Members", DescriptionTemplate = "Has Person Member")]
            [Parameter("FilterID", "System.Guid", typeof(PersonFiltersPickList), Order = 1)]
            public static IQueryable<Guid> HasPersonMember(DataContext Context, ParameterDictionary Parameters)
            {
                // If the FilterID parameter is absent, this is null and the method returns null
                // instead of a query.
                Guid? PersonFilterID = Parameters.GetValueOr<Guid?>("FilterID", null);
                if (PersonFilterID.HasValue)
                {
                    var query = new QueryModifier()
                    {
                        FilterID = PersonFilterID
                    };

                    // PrepareSubquery applies the chosen person filter. Only person IDs are
                    // projected, so they can feed the Contains below.
                    var person_query = Context.GetTable<tw_Person>().PrepareSubquery(Context, query).Select(p => p.PersonID);

                    // A profile appears once per matching join row, so one linked to several
                    // matching people repeats.
                    var subquery = from dp in Context.GetTable<tw_DonorProfileJoin>()
                                   where person_query.Contains(dp.ParentID)
                                   select dp.DonorProfileID;

                    return subquery;
                }
                // Null here means no person filter was chosen.
                return null;
            }
        }
    }
}
