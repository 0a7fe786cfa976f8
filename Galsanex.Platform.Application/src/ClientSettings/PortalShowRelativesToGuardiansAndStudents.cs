/*
 * Declares a boolean client setting under portal.show.relatives.to.guardians.and.students for
 * whether students and guardians see relatives in the portal; the database default is "false".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowRelativesToGuardiansAndStudents : ClientSettingBase<bool, PortalShowRelativesToGuardiansAndStudents>
    {
        public override string Title => "Show Relatives to Students and Guardians in the Portal";
        public override string Key => "portal.show.relatives.to.guardians.and.students";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "false";
    }
}
