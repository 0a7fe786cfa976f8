/*
 * Declares a string client setting holding the text shown for an offline payment method, under
 * Payments.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PaymentCheckText : ClientSettingBase<string, PaymentCheckText>
    {
        public override string Title
        {
            get
            {
                return "Text to display when Offline Payment Method";
            }
        }
        public override string Key
        {
            get
            {
                return @"payments.checks.checkout.text";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Payments";
            }
        }
        /// <summary>
        /// The default is a full sentence rather than a token. Because the setting is a plain
        /// string, it is shown text that can be replaced wholesale.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "Please remit your check to the school.";
            }
        }
    }
}
