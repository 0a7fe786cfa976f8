using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ThankYou
    {
        public partial class App
        {
            /// <summary>
            /// The members, with their default address that receives mail, of the donor profiles
            /// that GetListOfProfilesWithAddressesThatReceiveMailFor gives for this batch.
            /// </summary>
            public static List<DonorProfile.Full> GetListOfPersonsInProfilesWithAddressesThatReceiveMailFor(Guid ThankYouID, List<Guid> DonationIDs, QueryModifier modifier = null)
            {
                var profileIDs = GetListOfProfilesWithAddressesThatReceiveMailFor(ThankYouID, DonationIDs, modifier)
                    .Select(x => x.DonorProfileID).Distinct().ToList();

                using (PlatformDataContext ctx = NewDataContext)
                {
                    return DonorProfile.App.PersonsInProfilesWithAddressesThatReceiveMail(ctx, profileIDs);
                }
            }
        }
    }
}
