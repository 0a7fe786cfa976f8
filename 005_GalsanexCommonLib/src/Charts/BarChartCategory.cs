namespace Galsanex.Common.Lib.Charts
{
    /// <summary>
    /// A charting category (for pie charts)
    /// </summary>
    public class BarChartCategory
    {
        /// <summary>
        /// Category ID
        /// </summary>
        public int ID { get; set; }
        
        /// <summary>
        /// Category Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Category Color
        /// </summary>
        public string Color { get; set; }
    }
}
