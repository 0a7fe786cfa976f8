using System.Collections.Generic;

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

        public string Category { get; set; }
        public double Data { get; set; }
        public int Order { get; set; }

        /// <summary>
        /// Sub-bars shown inside this category; a category with children holds no Data of its own.
        /// </summary>
        public List<BarChartSubCategory> Children { get; set; }
    }

    public class BarChartSubCategory
    {
        public string Title { get; set; }
        public string Color { get; set; }
        public string Outline { get; set; }
        public int Order { get; set; }
        public double Data { get; set; }
    }
}
