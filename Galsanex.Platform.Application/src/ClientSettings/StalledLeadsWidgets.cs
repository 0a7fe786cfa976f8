/*
 * Defines a boolean Leads setting for showing the stalled leads widget, under the key
 * dashboard.stalled-leads. Its database default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class StalledLeadsWidgets : ClientSettingBase<bool, StalledLeadsWidgets>
    {
        public override string Title => "Show Stalled Leads Widget";
        public override string Key => "dashboard.stalled-leads";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
