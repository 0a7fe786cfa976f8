/*
 * Defines a boolean client setting in the Calendar category. It passes its own class as
 * ClientSettingBase's second type argument and uses false as its database default text.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class CalendarShowResourcesInAdmin : ClientSettingBase<bool, CalendarShowResourcesInAdmin>
    {
        public override string Title => "Display Resources on the Admin Calendars";
        public override string Key => "calendars.admin.show.resources";
        public override string CategoryTitle => "Calendar";
        public override string DefaultValueForDatabase => "false";
    }
}
