/*
 * Defines a boolean Donations setting for using a captcha on public donations. Its database
 * default is the text false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicUseCaptcha : ClientSettingBase<bool, DonationPublicUseCaptcha>
    {
        public override string Title => "Public Donation Uses a Captcha";
        public override string Key => "donation.public.captcha";
        public override string CategoryTitle => "Donations";
        public override string DefaultValueForDatabase => "false";
    }
}
