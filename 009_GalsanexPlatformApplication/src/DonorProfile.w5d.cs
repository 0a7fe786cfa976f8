using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile
    {
        public partial class App
        {
            /// <summary>
            /// The given profiles that have an actual address, with ActualAddress filled, by giving
            /// name.
            /// </summary>
            public static List<DonorProfile.Full> GetListWithAddress(List<Guid> DonorProfileIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    if (modifier != null)
                        modifier.Paging = null;

                    var profiles = (from dp in search_query(ctx, modifier)
                                    where DonorProfileIDs.Contains(dp.DonorProfileID)
                                    join a in ctx.tw_Addresses on dp.ActualAddressID equals a.AddressID
                                    select new { dp, a }).ToList();

                    return profiles.Select(x => { x.dp.ActualAddress = new Address(x.a); return x.dp; })
                        .OrderBy(x => x.ActualGivingName)
                        .ToList();
                }
            }

            // Members of the profiles with their default address that receives mail, one item per
            // member, by last then first name.
            internal static List<DonorProfile.Full> PersonsInProfilesWithAddressesThatReceiveMail(PlatformDataContext ctx, List<Guid> DonorProfileIDs)
            {
                var rows = (from dpj in ctx.tw_DonorProfileJoins
                            where DonorProfileIDs.Contains(dpj.DonorProfileID)
                            join p in ctx.tw_Persons on dpj.ParentID equals p.PersonID
                            join aj in ctx.tw_AddressJoins on p.PersonID equals aj.ParentID
                            where aj.Default && aj.ReceiveMail
                            join a in ctx.tw_Addresses on aj.AddressID equals a.AddressID
                            select new { dpj.DonorProfileID, p.Firstname, p.Lastname, a }).ToList();

                return rows.Select(x => new DonorProfile.Full()
                {
                    DonorProfileID = x.DonorProfileID,
                    Firstname = x.Firstname,
                    Lastname = x.Lastname,
                    ActualAddress = new Address(x.a)
                })
                .OrderBy(x => x.Lastname).ThenBy(x => x.Firstname)
                .ToList();
            }

            public static List<DonorProfile.Full> GetListOfPersonsInProfilesWithAddressesThatReceiveMail(List<Guid> DonorProfileIDs, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    if (modifier != null)
                        modifier.Paging = null;

                    var ids = search_query(ctx, modifier).Where(dp => DonorProfileIDs.Contains(dp.DonorProfileID)).Select(dp => dp.DonorProfileID).ToList();
                    return PersonsInProfilesWithAddressesThatReceiveMail(ctx, ids);
                }
            }

            /// <summary>
            /// One item per household: each address that receives mail for a member of the given
            /// profiles, once, by family salutation. With UseOnlyIfMarketable only members who
            /// receive communication for the profile count.
            /// </summary>
            public static List<DonorProfile.Full> GetHouseholdAddressesThatReceiveMailFor(List<Guid> DonorProfileIDs, QueryModifier modifier, bool UseOnlyIfMarketable)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    if (modifier != null)
                        modifier.Paging = null;

                    var ids = search_query(ctx, modifier).Where(dp => DonorProfileIDs.Contains(dp.DonorProfileID)).Select(dp => dp.DonorProfileID);
                    var members = ctx.tw_DonorProfileJoins
                        .Where(dpj => ids.Contains(dpj.DonorProfileID) && (!UseOnlyIfMarketable || dpj.ReceiveCommunication))
                        .Select(dpj => dpj.ParentID);

                    var addresses = Address.App.search_query(ctx, null)
                        .Where(a => ctx.tw_AddressJoins
                            .Where(aj => members.Contains(aj.ParentID) && aj.ReceiveMail)
                            .Select(aj => aj.AddressID)
                            .Contains(a.AddressID))
                        .OrderBy(a => a.FamilySalutation)
                        .ToList();

                    return addresses.Select(a => new DonorProfile.Full() { ActualAddress = a }).ToList();
                }
            }

            // The donations grid hands over the donations' DonorProfileIDs, so this is the same list.
            public static List<DonorProfile.Full> GetHouseholdAddressesThatReceiveMailForFromDonationsGrid(List<Guid> DonorProfileIDs, QueryModifier modifier, bool UseOnlyIfMarketable)
            {
                return GetHouseholdAddressesThatReceiveMailFor(DonorProfileIDs, modifier, UseOnlyIfMarketable);
            }
        }
    }
}
