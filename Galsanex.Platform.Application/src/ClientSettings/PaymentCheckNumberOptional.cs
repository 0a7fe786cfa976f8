/*
 * Declares a bool client setting deciding whether a check number is optional when recording
 * payments, filed under Payments.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PaymentCheckNumberOptional : ClientSettingBase<bool, PaymentCheckNumberOptional>
    {
        public override string Title
        {
            get
            {
                return "Check Number Optional on Payments";
            }
        }
        public override string Key
        {
            get
            {
                return @"payments.checks.checknumber.optional";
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
        /// The default is lowercase "false", so the check number starts out not optional.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "false";
            }
        }
    }
}
