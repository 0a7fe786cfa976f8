/*
 * Defines a boolean Donations setting for showing gift matching on the public donation. This class
 * overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPublicShowGiftMatching : ClientSettingBase<bool, DonationPublicShowGiftMatching>
    {
        public override string Title => "Show gift matching on the public donation.";
        public override string Key => "donation.public.giftmatching.show";
        public override string CategoryTitle => "Donations";
    }
}
