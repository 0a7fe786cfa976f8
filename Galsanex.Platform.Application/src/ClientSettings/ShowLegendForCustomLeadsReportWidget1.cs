/*
 * Defines a boolean Leads setting for showing the legend on custom leads report widget 1. It is
 * one of four such settings, each with the default text false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class ShowLegendForCustomLeadsReportWidget1 : ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget1>
    {
        public override string Title => "Show Legend For Custom Leads Report Widget 1";
        public override string Key => "leads.show-legend-custom-report-1";
        public override string CategoryTitle => "Leads";
        public override string DefaultValueForDatabase => "false";
    }
}
