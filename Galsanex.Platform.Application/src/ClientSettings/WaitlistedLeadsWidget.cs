/*
 * Defines a boolean Leads setting for showing the waitlisted leads widget, under the key
 * dashboard.waitlisted-leads. Its database default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class WaitlistedLeadsWidget : ClientSettingBase<bool, WaitlistedLeadsWidget>
    {
        public override string Title => "Show 'Waitlisted Leads' Widget";
        public override string Key => "dashboard.waitlisted-leads";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
