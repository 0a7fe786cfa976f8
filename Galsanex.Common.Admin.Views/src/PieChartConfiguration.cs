/*
 * Names the data and category properties a pie chart field reads, and whether to hide its legend.
 */
using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class PieChartConfiguration : FieldConfiguration
    {
        public PieChartConfiguration()
        {
            this.FieldType = FieldType.PieChart;
        }
        public string DataPropertyName { get; set; }
        public string CategoryPropertyName { get; set; }
        public bool HideLegend { get; set; }
    }
}
