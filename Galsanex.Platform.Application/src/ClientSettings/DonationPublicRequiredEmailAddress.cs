/*
 * Defines a boolean Donations setting for requiring an email address on public donations. This
 * class overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicRequiredEmailAddress : ClientSettingBase<bool, DonationPublicRequiredEmailAddress>
    {
        public override string Title => "Public Donation Require an Email Address";
        public override string Key => "donation.public.email.address.require";
        public override string CategoryTitle => "Donations";
    }
}
