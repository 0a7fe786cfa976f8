/*
 * Defines a string Leads setting that holds the waitlisted leads widget's ordering. Its default
 * text is the phrase By Oldest Waitlisted Date, not a code.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class WaitlistedLeadsWidgetOrdering : ClientSettingBase<string, WaitlistedLeadsWidgetOrdering>
    {
        public override string Title => "Waitlisted Leads Widget Ordering";
        public override string Key => "dashboard.waitlisted.leads.order";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "By Oldest Waitlisted Date";
    }
}
