/*
 * Declares the signup-with-code address as a string client setting under url.signup.withcode in
 * the Urls category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SignupWithCodeUrl : ClientSettingBase<string, SignupWithCodeUrl>
    {
        public override string Title => "Signup With Code Url";
        public override string Key => "url.signup.withcode";
        public override string CategoryTitle => "Urls";
    }
}
