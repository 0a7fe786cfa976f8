/*
 * Declares a boolean client setting under portal.show.guardians.to.guardians.and.students for
 * whether students and guardians see guardians in the portal; the database default is "true".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowGuardiansToGuardiansAndStudents : ClientSettingBase<bool, PortalShowGuardiansToGuardiansAndStudents>
    {
        public override string Title => "Show Guardians to Students and Guardians in the Portal";
        public override string Key => "portal.show.guardians.to.guardians.and.students";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
