using System.Collections.Generic;

namespace Galsanex.Common.Lib.Charts
{
    /// <summary>
    /// Bar Chart Series
    /// </summary>
    public class BarChartSeries
    {
        /// <summary>
        /// Series title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Series data points
        /// </summary>
        public List<BarChartData> Data { get; set; }
    }
}
