/*
 * Defines a boolean Dashboard setting for whether the shortcuts section starts collapsed. Its
 * database default is the text false, so the section starts expanded.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShortcutsSectionIsCollapsedByDefault : ClientSettingBase<bool, ShortcutsSectionIsCollapsedByDefault>
    {
        public override string Title => "Shortcuts Section Is Collapsed By Default";
        public override string Key => "shortcuts.collapse-default";
        public override string CategoryTitle => "Dashboard";
        public override string DefaultValueForDatabase => "false";
    }
}
