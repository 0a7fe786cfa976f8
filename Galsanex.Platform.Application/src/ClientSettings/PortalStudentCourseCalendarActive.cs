/*
 * Declares a boolean client setting under portal.active.studentcoursecalendars that switches
 * student course calendars in the portal, with database default "true".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalStudentCourseCalendarActive : ClientSettingBase<bool, PortalStudentCourseCalendarActive>
    {
        public override string Title => "Portal Student Course Calendars Active";
        public override string Key => "portal.active.studentcoursecalendars";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
