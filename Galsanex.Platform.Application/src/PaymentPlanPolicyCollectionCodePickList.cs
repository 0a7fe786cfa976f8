using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PaymentPlanPolicyCollectionCodePickList : PickList
    {
        /// <summary>
        /// These strings are compared with ==, so stored codes must match them exactly, including
        /// case and spacing.
        /// </summary>
        public const string USER_TO_JALMEVO = "User to JalmeVo";
        public const string CLIENT_TO_JALMEVO = "Client to JalmeVo";
        public const string NONE = "None";

        public override List<PickListItem> GetItems(object key)
        {
            var values = new List<PickListItem>
            {
                new PickListItem(USER_TO_JALMEVO, USER_TO_JALMEVO),
                new PickListItem(CLIENT_TO_JALMEVO, CLIENT_TO_JALMEVO),
                new PickListItem(NONE, NONE),
            };
            return values;
        }

        /// <summary>
        /// Both the user-paid and the client-paid codes count as JalmeVo invoice collection. NONE,
        /// null and any other string return false.
        /// </summary>
        public static bool IsJalmeVoInvoiceCollectionCode(string Code)
        {
            if (Code == USER_TO_JALMEVO || Code == CLIENT_TO_JALMEVO)
                return true;
            return false;
        }

        public static bool IsClientInvoiceCollectionCode(string Code)
        {
            return false;
        }

        /// <summary>
        /// This is an exact, case-sensitive match on CLIENT_TO_JALMEVO only.
        /// </summary>
        public static bool IsClientPaysCollectionCode(string Code)
        {
            if (Code == CLIENT_TO_JALMEVO)
                return true;
            return false;
        }

        /// <summary>
        /// This is an exact, case-sensitive match on USER_TO_JALMEVO only.
        /// </summary>
        public static bool IsUserPaysCollectionCode(string Code)
        {
            if (Code == USER_TO_JALMEVO)
                return true;
            return false;
        }
    }
}
