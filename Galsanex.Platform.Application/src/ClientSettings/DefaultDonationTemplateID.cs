/*
 * Holds the default donation template id as a nullable Guid, so an unset value can be null, under
 * donations.default-donation-template.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DefaultDonationTemplateID : ClientSettingBase<Guid?, DefaultDonationTemplateID>
    {
        public override string Title => "Default Donation Template";
        public override string Key => "donations.default-donation-template";
        public override string CategoryTitle => "Donations";
    }
}
