/*
 * Defines an integer Portal setting under the key dashboard.order.shortcuts. Its database default
 * is the text 10.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShortcutsOrder : ClientSettingBase<int, ShortcutsOrder>
    {
        public override string Title => "Shortcuts Order";
        public override string Key => "dashboard.order.shortcuts";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "10";
    }

}
