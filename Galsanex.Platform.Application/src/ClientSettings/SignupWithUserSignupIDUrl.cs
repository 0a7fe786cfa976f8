/*
 * Declares the address for signing up with a UserSignupID as a string client setting under
 * url.signup.withusersignupid in Urls.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SignupWithUserSignupIDUrl : ClientSettingBase<string, SignupWithUserSignupIDUrl>
    {
        public override string Title => "Signup With UserSignupID Url";
        public override string Key => "url.signup.withusersignupid";
        public override string CategoryTitle => "Urls";
    }
}
