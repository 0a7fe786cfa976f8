/*
 * Declares the portal address as a string client setting under url.portal in the Urls category.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalUrl : ClientSettingBase<string, PortalUrl>
    {
        public override string Title => "Portal Url";
        public override string Key => "url.portal";
        public override string CategoryTitle => "Urls";
    }
}
