/*
 * Declares the payment reminder interval in days as an int client setting under
 * invoices.reminderdays, with database default "15".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PaymentReminderDays : ClientSettingBase<int, PaymentReminderDays>
    {
        public override string Title => "Payment Reminder Days";
        public override string Key => "invoices.reminderdays";
        public override string CategoryTitle => "Invoices";
        public override string DefaultValueForDatabase => "15";
    }
}
