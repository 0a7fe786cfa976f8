/*
 * Defines a boolean Portal setting for showing the students shortcut button, under the key
 * dashboard.students. Its database default text is true, so the button shows unless it is changed.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentsShortcutButton : ClientSettingBase<bool, StudentsShortcutButton>
    {
        public override string Title => "Show Students Shortcut Button";
        public override string Key => "dashboard.students";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
