using System;

namespace Galsanex.Common.Lib.Charts
{
    /// <summary>
    /// Bar Chart Data Units
    /// </summary>
    public class BarChartData
    {
        /// <summary>
        /// DateTime in Ticks (Y-Axis)
        /// </summary>
        public int DateTimeInTicks { get; set; }
        /// <summary>
        /// Data value to chart (X-Axis)
        /// </summary>
        public int Value { get; set; }
    }
}
