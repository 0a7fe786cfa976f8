/*
 * Defines a boolean Leads setting for showing the legend on custom leads report widget 4. Its key
 * differs from its siblings only by the trailing number, and its default text is false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowLegendForCustomLeadsReportWidget4 : ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget4>
    {
        public override string Title => "Show Legend For Custom Leads Report Widget 4";
        public override string Key => "leads.show-legend-custom-report-4";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
