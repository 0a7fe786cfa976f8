/*
 * Declares the signup address as a string client setting under url.signup in the Urls category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SignupUrl : ClientSettingBase<string, SignupUrl>
    {
        public override string Title => "Signup Url";
        public override string Key => "url.signup";
        public override string CategoryTitle => "Urls";
    }
}
