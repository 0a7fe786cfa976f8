/*
 * Defines a string Dashboard setting that holds the shortcuts section's title. Its database
 * default text is Shortcuts, the same as the visible heading word.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShortcutsSectionTitle : ClientSettingBase<string, ShortcutsSectionTitle>
    {
        public override string Title => "Shortcuts Section Title";
        public override string Key => "shortcuts-section.title";
        public override string CategoryTitle => "Dashboard";
        public override string DefaultValueForDatabase => "Shortcuts";
    }
}
