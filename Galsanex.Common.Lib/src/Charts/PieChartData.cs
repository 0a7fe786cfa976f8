using System;
using System.Linq;

namespace Galsanex.Common.Lib.Charts
{
    /// <summary>
	/// A chart from which to base a graphical representation - this structure
	/// is primarily used for Pie Charts
	/// </summary>
	public class PieChartData
	{
		/// <summary>
		/// Pie chart, which grouping / category does this data point model
		/// </summary>
		public String Category { get; set; }
		/// <summary>
		/// Actual data value
		/// </summary>
		public int Data { get; set; }
		/// <summary>
		/// Chart color (HTML hex color code, i.e. #EFEFEF)
		/// </summary>
		public string Color { get; set; }
        /// <summary>
		/// Relative Order
		/// </summary>
		public int Order { get; set; }

        /// <summary>
        /// Total Paid (Formatted as Currency)
        /// </summary>
        public string TotalPaid { get; set; }

        /// <summary>
        /// Total Unpaid (Formatted as Currency)
        /// </summary>
        public string TotalUnPaid { get; set; }

        /// <summary>
        /// Total Raised (Formatted as Currency)
        /// </summary>
        public string TotalRaised { get; set; }

        /// <summary>
        /// Total Paid which Exceeded Goal (Formatted as Currency)
        /// </summary>
        public string TotalExceededPaid { get; set; }

        /// <summary>
        /// Goal (where applicable) (Formatted as Currency)
        /// </summary>
        public string Goal { get; set; }

        /// <summary>
        /// Was goal was met?
        /// </summary>
        public bool GoalMet { get; set; }

        /// <summary>
        /// Percent performed
        /// </summary>
        public string PercentComplete { get; set; }

        /// <summary>
        /// Special note
        /// </summary>
        public string SpecialNote { get; set; }
    }
}
