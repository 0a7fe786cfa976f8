/*
 * Defines a Donations setting that holds a nullable Guid, so it can carry no value. Its title
 * names an email template, and it overrides no database default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationExternalPaymentConfirmationEmailTemplateID : ClientSettingBase<Guid?, DonationExternalPaymentConfirmationEmailTemplateID>
    {
        public override string Title => "Confirmation Email Template for Admin External Donation Payment";
        public override string Key => "donation.admin.external.payment.confirm.email.templateid";
        public override string CategoryTitle => "Donations";
    }
}
