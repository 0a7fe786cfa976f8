/*
 * Defines the Full variant of ChartBundleJoinChart. It adds the display titles of the linked chart
 * and chart bundle to the base join record, which holds only their Guid keys. The XmlType
 * attribute gives it its own XML type name and namespace.
 */
using System;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    public partial class ChartBundleJoinChart
    {
        [XmlType("ChartBundleJoinChartFull", Namespace = "https://www.jalmevo.com/schemas/ChartBundleJoinChartFull")]
        public class Full :  ChartBundleJoinChart, IExtend<ChartBundleJoinChart, ChartBundleJoinChart.Full>
        { 
        
            public Full() : base() { }
            /// <summary>
            /// Base construction runs first, and then ApplicationCommon.Apply receives obj for this
            /// instance.
            /// </summary>
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            /// <summary>
            /// Same as above, but the whole args array goes to ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

                                                
                        /// <summary>
                        /// Matches "ChartTitle", the target named by ChartID's ForeignKey attribute
                        /// on the base class.
                        /// </summary>
                        [DataField]
            [NiceName("Chart")]
            public String ChartTitle { get; set; }
                                    [DataField]
            [NiceName("Chart Bundle")]
            public String ChartBundleTitle { get; set; }
                        

        
        
        

        }
    }
}
