/*
 * Defines an integer Leads setting that holds the waitlisted leads widget's maximum size, under
 * the key dashboard.waitlisted.leads.maxsize. Its database default text is 5.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class WaitlistedLeadsWidgetMaxSize : ClientSettingBase<int, WaitlistedLeadsWidgetMaxSize>
    {
        public override string Title => "Waitlisted Leads Widget Max Size";
        public override string Key => "dashboard.waitlisted.leads.maxsize";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "5";
    }
}
