/*
 * Defines a boolean Leads setting for showing the legend on custom leads report widget 2. Its key
 * differs from its siblings only by the trailing number, and its default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowLegendForCustomLeadsReportWidget2 : ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget2>
    {
        public override string Title => "Show Legend For Custom Leads Report Widget 2";
        public override string Key => "leads.show-legend-custom-report-2";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
