/*
 * Declares the reset password address as a string client setting under url.resetpassword in the
 * Urls category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class ResetPasswordUrl : ClientSettingBase<string, ResetPasswordUrl>
    {
        public override string Title => "Reset Password Url";
        public override string Key => "url.resetpassword";
        public override string CategoryTitle => "Urls";
    }
}
