/*
 * Declares a boolean client setting under dashboard.charts that shows the Donations Breakdown
 * widget; its database default is the string "true".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DashboardCharts : ClientSettingBase<bool, DashboardCharts>
    {
        public override string Title => "Show 'Donations Breakdown' Widget";
        public override string Key => "dashboard.charts";
        public override string CategoryTitle => "Donations";
        public override string DefaultValueForDatabase => "true";
    }
}
