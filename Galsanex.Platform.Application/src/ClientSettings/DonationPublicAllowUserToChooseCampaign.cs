/*
 * Declares a bool client setting for the public donation option of choosing a campaign. Its key
 * shares the "donation.public.choose" prefix with the appeal and fund settings, and no default
 * override is given here.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicAllowUserToChooseCampaign : ClientSettingBase<bool, DonationPublicAllowUserToChooseCampaign>
    {
        public override string Title
        {
            get
            {
                return "Public Donation Choose Campaign";
            }
        }
        public override string Key
        {
            get
            {
                return @"donation.public.choose.campaign";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Donations";
            }
        }
    }
}
