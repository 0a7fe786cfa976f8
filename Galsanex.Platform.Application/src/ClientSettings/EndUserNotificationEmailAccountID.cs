/*
 * Client setting holding a nullable Guid under key email.enduseraccount in the Emails category. It
 * passes itself as the second type argument and sets no database default.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class EndUserNotificationEmailAccountID : ClientSettingBase<Guid?, EndUserNotificationEmailAccountID>
    {
        public override string Title => "User Notice Email Account";
        public override string Key => "email.enduseraccount";
        public override string CategoryTitle => "Emails";
    }
}
