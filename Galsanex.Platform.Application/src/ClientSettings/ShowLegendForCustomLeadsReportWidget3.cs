/*
 * Defines a boolean Leads setting for showing the legend on custom leads report widget 3. Its key
 * differs from its siblings only by the trailing number, and its default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowLegendForCustomLeadsReportWidget3 : ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget3>
    {
        public override string Title => "Show Legend For Custom Leads Report Widget 3";
        public override string Key => "leads.show-legend-custom-report-3";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
