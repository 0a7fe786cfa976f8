/*
 * Declares a bool client setting for the public donation option of choosing an appeal. It is one
 * of three Donations settings whose keys differ only in the last segment, and it gives no default
 * override.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicAllowUserToChooseAppeal : ClientSettingBase<bool, DonationPublicAllowUserToChooseAppeal>
    {
        public override string Title
        {
            get
            {
                return "Public Donation Choose Appeal";
            }
        }
        public override string Key
        {
            get
            {
                return @"donation.public.choose.appeal";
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
