using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Company
    {
        public partial class App
        {
            /// <summary>
            /// The given companies whose default address receives mail, by title, each with its
            /// DefaultAddress filled.
            /// </summary>
            public static PagedResult<Company.Full> GetListWithAddressesThatReceiveMail(List<Guid> CompanyIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var result = search_query(ctx, modifier)
                        .Where(c => CompanyIDs.Contains(c.CompanyID)
                            && ctx.tw_AddressJoins.Any(aj => aj.ParentID == c.CompanyID && aj.Default && aj.ReceiveMail))
                        .OrderBy(c => c.Title)
                        .Apply(ctx, null);

                    foreach (var company in result.PagedData)
                    {
                        var address = (from aj in ctx.tw_AddressJoins
                                       join a in ctx.tw_Addresses on aj.AddressID equals a.AddressID
                                       where aj.ParentID == company.CompanyID && aj.Default && aj.ReceiveMail
                                       select a).FirstOrDefault();
                        company.DefaultAddress = address == null ? null : new Address(address);
                    }
                    return result;
                }
            }
        }
    }
}
