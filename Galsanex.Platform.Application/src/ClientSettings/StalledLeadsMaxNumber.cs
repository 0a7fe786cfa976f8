/*
 * Defines an integer Leads setting that caps how many stalled leads are displayed. Its database
 * default is the text 5.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class StalledLeadsMaxNumber : ClientSettingBase<int, StalledLeadsMaxNumber>
    {
        public override string Title => "Max Number of Stalled Leads to Display";
        public override string Key => "dashboard.stalled.leads.maxsize";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "5";
    }
}
