/*
 * Declares a boolean client setting under portal.show.relatives.to.teachers for whether teachers
 * see relatives in the portal, with database default "false".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowRelativesToTeachers : ClientSettingBase<bool, PortalShowRelativesToTeachers>
    {
        public override string Title => "Show Relatives to Teachers in the Portal";
        public override string Key => "portal.show.relatives.to.teachers";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "false";
    }
}
