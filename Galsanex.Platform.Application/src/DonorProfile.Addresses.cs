/*
 * Turns each donor profile from search_query into a ParameterDictionary row and adds its override
 * address's ID and title when that address exists, using one in-memory address lookup.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile
    {
        public partial class App
        {
            /// <summary>
            /// Every donor profile with the address it uses in place of its members' (OverrideAddressID),
            /// as DonorProfileAddressID and DonorProfileAddressTitle, for the utility form.
            /// </summary>
            public static List<ParameterDictionary> GetDonorProfileAndAddresses()
            {
                using (var ctx = NewDataContext)
                {
                    // Every address is read once and keyed by AddressID, so each profile's lookup
                    // runs in memory rather than as its own query.
                    var addresses = ctx.tw_Addresses.ToList().ToDictionary(a => a.AddressID, a => new Address(a));
                    // ToList runs the profile query first, so rows are built in memory while the
                    // context is still open.
                    return search_query(ctx, null).ToList().Select(p =>
                    {
                        var row = new ParameterDictionary(p);
                        Address address;
                        // With no override, or an override ID missing from the address table, the
                        // row is returned without either address key.
                        if (p.OverrideAddressID != null && addresses.TryGetValue(p.OverrideAddressID.Value, out address))
                        {
                            row["DonorProfileAddressID"] = address.AddressID.ToString();
                            row["DonorProfileAddressTitle"] = address.ToString();
                        }
                        return row;
                    }).ToList();
                }
            }
        }
    }
}
