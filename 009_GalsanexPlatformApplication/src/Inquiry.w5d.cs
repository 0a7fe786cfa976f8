using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Inquiry
    {
        public partial class App
        {
            // People joined to the given inquirys whose default address receives mail, by name.
            public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMail(List<Guid> InquiryIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var person_ids = ctx.tw_InquiryJoins.Where(j => InquiryIDs.Contains(j.InquiryID)).Select(j => j.PersonID);
                    return Person.App.search_query(ctx, modifier)
                        .Where(p => person_ids.Contains(p.PersonID)
                            && ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.Default && aj.ReceiveMail))
                        .OrderBy(p => p.Lastname).ThenBy(p => p.Firstname)
                        .Apply(ctx, null);
                }
            }

            // As above, one person per default address (household).
            public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMailPerHousehold(List<Guid> InquiryIDs, QueryModifier modifier = null)
            {
                var all = GetListWithAddressesThatReceiveMail(InquiryIDs, modifier);
                var households = all.PagedData
                    .Where(p => p.DefaultAddress != null)
                    .GroupBy(p => p.DefaultAddress.AddressID)
                    .Select(g => g.First())
                    .ToList();
                return new PagedResult<Person.Full>() { PagedData = households, TotalRecords = households.Count };
            }
        }
    }
}
