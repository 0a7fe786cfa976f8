/*
 * Declares a boolean client setting under niceviews.portal.tags.show for showing tags in portal
 * nice views, defaulting to "true" in the database.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalNiceViewShowTags : ClientSettingBase<bool, PortalNiceViewShowTags>
    {
        public override string Title => "Show Tags in Portal Nice Views";
        public override string Key => "niceviews.portal.tags.show";
        public override string CategoryTitle => "General";
        public override string DefaultValueForDatabase => "true";
    }
}
