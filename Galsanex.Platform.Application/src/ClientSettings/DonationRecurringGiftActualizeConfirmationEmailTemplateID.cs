/*
 * Defines a Donations setting that holds a nullable Guid, so it can be left unset as null. It is
 * titled for the recurring gift actualization confirmation email template and overrides no
 * default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonationRecurringGiftActualizeConfirmationEmailTemplateID : ClientSettingBase<Guid?, DonationRecurringGiftActualizeConfirmationEmailTemplateID>
    {
        public override string Title => "Confirmation Email Template for Admin Recur Gift Actualizations";
        public override string Key => "donation.admin.recur.actualize.confirm.email.templateid";
        public override string CategoryTitle => "Donations";
    }
}
