/*
 * Declares a boolean client setting under inquiry.online.dob.require for whether online inquiries
 * require a date of birth, with no overridden default.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class OnlineInquiryRequireDateOfBirth : ClientSettingBase<bool, OnlineInquiryRequireDateOfBirth>
    {
        public override string Title => "Online Inquiry Require Date of Birth";
        public override string Key => "inquiry.online.dob.require";
        public override string CategoryTitle => "Inquiries";
    }
}
