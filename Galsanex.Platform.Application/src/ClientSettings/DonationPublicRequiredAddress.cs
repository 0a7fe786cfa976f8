/*
 * Defines a boolean Donations setting for requiring an address on public donations. This class
 * overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicRequiredAddress : ClientSettingBase<bool, DonationPublicRequiredAddress>
    {
        public override string Title => "Public Donation Require an Address";
        public override string Key => "donation.public.address.require";
        public override string CategoryTitle => "Donations";
    }
}
