/*
 * Declares an int client setting for how many months pass before signups expire, filed under
 * Signups.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SignupInvitationExpirationInMonths : ClientSettingBase<int, SignupInvitationExpirationInMonths>
    {
        public override string Title
        {
            get
            {
                return "Months until Signups expire";
            }
        }
        public override string Key
        {
            get
            {
                return @"signup.expiration.months";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Signups";
            }
        }
        /// <summary>
        /// The default is the text "6", a six-month expiry. It is a string because
        /// DefaultValueForDatabase is string-typed for int settings too.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "6";
            }
        }
    }
}
