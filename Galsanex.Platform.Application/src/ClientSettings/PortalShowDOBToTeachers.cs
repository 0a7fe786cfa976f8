/*
 * Declares a boolean client setting under portal.teachers.show.dob for whether teachers and
 * employees see a student's birth date, defaulting to "false" in the database.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowDOBToTeachers : ClientSettingBase<bool, PortalShowDOBToTeachers>
    {
        public override string Title => "Teachers, Employees See Student DoB";
        public override string Key => "portal.teachers.show.dob";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "false";
    }
}
