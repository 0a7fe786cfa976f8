/*
 * Holds the default public donation template id as a nullable Guid, kept under a key separate from
 * the non-public donation template.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DefaultPublicDonationTemplateID : ClientSettingBase<Guid?, DefaultPublicDonationTemplateID>
    {
        public override string Title => "Default Public Donation Template";
        public override string Key => "donations.default-public-donation-template";
        public override string CategoryTitle => "Donations";
    }
}
