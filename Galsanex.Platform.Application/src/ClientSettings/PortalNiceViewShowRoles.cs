/*
 * Declares a boolean client setting under niceviews.portal.roles.show for showing roles in portal
 * nice views, defaulting to "true" in the database.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalNiceViewShowRoles : ClientSettingBase<bool, PortalNiceViewShowRoles>
    {
        public override string Title => "Show Roles in Portal Nice Views";
        public override string Key => "niceviews.portal.roles.show";
        public override string CategoryTitle => "General";
        public override string DefaultValueForDatabase => "true";
    }
}
