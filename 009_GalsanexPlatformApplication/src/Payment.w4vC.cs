using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Payment
    {
        public partial class App
        {
            /// <summary>
            /// The payments made for the families the person is an active member of (a payment's
            /// ParentID is its family), paged by the modifier.
            /// </summary>
            public static PagedResult<Payment.Full> GetForFamilyByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    var family_ids = ctx.tw_FamilyMembers.Where(fm => fm.PersonID == PersonID && fm.Active).Select(fm => fm.FamilyID);
                    var query = search_query(ctx).Where(p => family_ids.Contains(p.ParentID));
                    return query.Apply(ctx, modifier);
                }
            }
        }
    }
}
