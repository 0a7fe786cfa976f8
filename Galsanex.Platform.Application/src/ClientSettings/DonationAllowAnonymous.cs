/*
 * Defines a boolean Donations setting. It has no DefaultValueForDatabase override, so that value
 * comes from ClientSettingBase.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationAllowAnonymous : ClientSettingBase<bool, DonationAllowAnonymous>
    {
        public override string Title => "Allow Anonymous donations";
        public override string Key => "donation.anon.allow";
        public override string CategoryTitle => "Donations";
    }
}
