/*
 * Declares the public website address as a string client setting under url.website.public in the
 * Urls category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PublicWebsiteUrl : ClientSettingBase<string, PublicWebsiteUrl>
    {
        public override string Title => "Public Website Url";
        public override string Key => "url.website.public";
        public override string CategoryTitle => "Urls";
    }
}
