/*
 * Defines a Donations setting that holds a nullable Guid, which may be null when unset. Its title
 * names the admin pledge payment confirmation email template, and it overrides no default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationPledgePaymentConfirmationEmailTemplateID : ClientSettingBase<Guid?, DonationPledgePaymentConfirmationEmailTemplateID>
    {
        public override string Title => "Confirmation Email Template for Admin Pledge Payment";
        public override string Key => "donation.admin.pledge.payment.confirm.email.templateid";
        public override string CategoryTitle => "Donations";
    }
}
