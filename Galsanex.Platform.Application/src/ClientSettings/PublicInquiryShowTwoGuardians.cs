/*
 * Declares a boolean client setting under inquiry.public.two.guardians for showing two guardians
 * on the public inquiry form.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PublicInquiryShowTwoGuardians : ClientSettingBase<bool, PublicInquiryShowTwoGuardians>
    {
        public override string Title => "Show Two Guardians on Public Inquiry Form";
        public override string Key => "inquiry.public.two.guardians";
        public override string CategoryTitle => "Public Inquiry";
    }
}
