/*
 * Declares a boolean client setting under portal.guardians.students.show.dob for whether guardians
 * and students see a student's birth date; database default "false".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowDOBToGuardiansAndStudents : ClientSettingBase<bool, PortalShowDOBToGuardiansAndStudents>
    {
        public override string Title => "Guardians and Students See Student DoB";
        public override string Key => "portal.guardians.students.show.dob";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "false";
    }
}
