/*
 * Declares a bool client setting for the public donation option of choosing a fund. It sits beside
 * the appeal and campaign settings under Donations and, like them, overrides no default.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicAllowUserToChooseFund : ClientSettingBase<bool, DonationPublicAllowUserToChooseFund>
    {
        public override string Title
        {
            get
            {
                return "Public Donation Choose Fund";
            }
        }
        public override string Key
        {
            get
            {
                return @"donation.public.choose.fund";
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
