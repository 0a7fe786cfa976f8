/*
 * Defines a boolean Portal setting for showing the submitted forms shortcut button, under the key
 * dashboard.forms. Its database default text is true, so the button shows unless it is changed.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class SubmittedFormsShortcutButton : ClientSettingBase<bool, SubmittedFormsShortcutButton>
    {
        public override string Title => "Show Submitted Forms Shortcut Button";
        public override string Key => "dashboard.forms";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
