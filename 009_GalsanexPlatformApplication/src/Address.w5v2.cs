using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Address
    {
        public partial class App
        {
            /// <summary>
            /// The households (addresses) new as of the academic year SuperTermID or the term
            /// TermID: an address of a student enrolled in one of its terms where no one at the
            /// address was enrolled in a term that began earlier. Neither given: none.
            /// </summary>
            public static PagedResult<Address.Full> FindMembersOfNewHouseholdsAsOf(Guid? SuperTermID, Guid? TermID, QueryModifier modifier)
            {
                using (PlatformDataContext ctx = Address.NewDataContext)
                {
                    var terms = ctx.tw_Terms.Where(t => (SuperTermID.HasValue && t.SuperTermID == SuperTermID) || (TermID.HasValue && t.TermID == TermID));
                    string start = terms.Min(t => t.BeginDate);
                    var termIDs = terms.Select(t => t.TermID);
                    var enrolled = ctx.tw_Enrollments.Where(e => termIDs.Contains(e.tw_TermJoinProgram.TermID)).Select(e => e.tw_Admission.tw_Student.PersonID);
                    var earlier = ctx.tw_Enrollments.Where(e => string.Compare(e.tw_TermJoinProgram.tw_Term.BeginDate, start) < 0).Select(e => e.tw_Admission.tw_Student.PersonID);
                    var earlierHouseholds = ctx.tw_AddressJoins.Where(j => earlier.Contains(j.ParentID)).Select(j => j.AddressID);
                    var households = ctx.tw_AddressJoins.Where(j => enrolled.Contains(j.ParentID) && !earlierHouseholds.Contains(j.AddressID)).Select(j => j.AddressID);
                    return search_query(ctx, modifier).Where(a => households.Contains(a.AddressID)).Apply(ctx, modifier);
                }
            }
        }
    }
}
