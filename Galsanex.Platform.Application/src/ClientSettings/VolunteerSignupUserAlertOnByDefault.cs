/*
 * Declares a bool client setting deciding whether the user alert box starts checked on volunteer
 * signup, filed under Volunteers. No DefaultValueForDatabase override is given, so that behaviour
 * is inherited from ClientSettingBase.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class VolunteerSignupUserAlertOnByDefault : ClientSettingBase<bool, VolunteerSignupUserAlertOnByDefault>
    {
        public override string Title
        {
            get
            {
                return "Volunteer Signup: User Alert box is checked for users by default";
            }
        }
        public override string Key
        {
            get
            {
                return @"volunteers.signup.useralertdefault";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Volunteers";
            }
        }
    }
}
