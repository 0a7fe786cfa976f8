/*
 * Declares a boolean client setting under portal.show.guardians.to.teachers for whether teachers
 * see guardians in the portal, with database default "true".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowGuardiansToTeachers : ClientSettingBase<bool, PortalShowGuardiansToTeachers>
    {
        public override string Title => "Show Guardians to Teachers in the Portal";
        public override string Key => "portal.show.guardians.to.teachers";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
