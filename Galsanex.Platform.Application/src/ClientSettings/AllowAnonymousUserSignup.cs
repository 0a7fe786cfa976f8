/*
 * Declares the bool setting for anonymous user signup. It gives a title, key, category and stored
 * default, plus a static shortcut for reading the value.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AllowAnonymousUserSignup : ClientSettingBase<bool, AllowAnonymousUserSignup>
    {
        public override string Title
        {
            get
            {
                return "Allow Anonymous User Signup";
            }
        }
        public override string Key
        {
            get
            {
                return @"signups.allow.anonymous";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "User Signups";
            }
        }
        /// <summary>
        /// The default is given as lowercase text, "false", not as a bool, because the overridden
        /// property is string-typed.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "false";
            }
        }
        /// <summary>
        /// Static shortcut that calls the base class's static GetValue with this class as the type
        /// argument, so callers need no instance.
        /// </summary>
        public static bool GetMyValueEasy()
        {
            return ClientSettingBase<bool, AllowAnonymousUserSignup>.GetValue();
        }
    }
}
