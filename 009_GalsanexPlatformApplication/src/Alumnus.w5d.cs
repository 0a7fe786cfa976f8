using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Alumnus
    {
        public partial class App
        {
            /// <summary>
            /// Name and default address of each given alumnus's person, keyed by AlumnusID. An
            /// alumnus without a default address gets its name only.
            /// </summary>
            public static Dictionary<Guid, ParameterDictionary> GetExportData(List<Guid> AlumnusIDs, QueryModifier modifier = null)
            {
                var result = new Dictionary<Guid, ParameterDictionary>();
                using (PlatformDataContext ctx = new Alumnus().GetDataContext() as PlatformDataContext)
                {
                    var rows = (from al in search_query(ctx, modifier)
                                where AlumnusIDs.Contains(al.AlumnusID)
                                join p in ctx.tw_Persons on al.PersonID equals p.PersonID
                                let a = (from aj in ctx.tw_AddressJoins
                                         join ad in ctx.tw_Addresses on aj.AddressID equals ad.AddressID
                                         where aj.ParentID == p.PersonID && aj.Default
                                         select ad).FirstOrDefault()
                                select new { al.AlumnusID, p.Firstname, p.Lastname, Address = a }).ToList();

                    foreach (var r in rows)
                    {
                        var data = new ParameterDictionary();
                        data["FirstName"] = r.Firstname;
                        data["LastName"] = r.Lastname;
                        if (r.Address != null)
                        {
                            data["Address1"] = r.Address.Address1;
                            data["Address2"] = r.Address.Address2;
                            data["City"] = r.Address.City;
                            data["State"] = r.Address.Region;
                            data["ZipCode"] = r.Address.PostalCode;
                            data["CountryCode"] = r.Address.CountryCode;
                            data["Greeting"] = r.Address.Greeting;
                        }
                        result[r.AlumnusID] = data;
                    }
                }
                return result;
            }
        }
    }
}
