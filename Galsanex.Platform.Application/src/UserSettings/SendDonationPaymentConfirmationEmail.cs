/*
 * Declares a boolean per-user setting under key "donation.payment.send.confirmation.email" in the
 * Donations category. It controls whether a donation payment confirmation email is sent.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.UserSettings
{
    public class SendDonationPaymentConfirmationEmail : UserSettingBase<bool, SendDonationPaymentConfirmationEmail>
    {
        public override string Title
        {
            get { return "Send Payment Confirmation Email"; }
        }

        public override string Key
        {
            get { return "donation.payment.send.confirmation.email"; }
        }

        public override string CategoryTitle
        {
            get { return "Donations"; }
        }

        /// <summary>
        /// The default is given as the text "true" rather than a bool, matching this property's
        /// string type.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get { return "true"; }
        }
    }
}
