/*
 * Defines a boolean Donations setting stored under the key donation.public.phone.require. This
 * class overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicRequiredPhone : ClientSettingBase<bool, DonationPublicRequiredPhone>
    {
        public override string Title => "Public Donation Require an Phone";
        public override string Key => "donation.public.phone.require";
        public override string CategoryTitle => "Donations";
    }
}
