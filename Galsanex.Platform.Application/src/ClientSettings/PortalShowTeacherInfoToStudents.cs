/*
 * Declares a boolean client setting under portal.show.teacherinfo.to.students for showing teacher
 * address and phones to students in the portal; database default "true".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowTeacherInfoToStudents : ClientSettingBase<bool, PortalShowTeacherInfoToStudents>
    {
        public override string Title => "Show Teacher Address and Phones to Students in the Portal";
        public override string Key => "portal.show.teacherinfo.to.students";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
