/*
 * Builds the picklist for ChartBundleJoinChart records. A ParameterDictionary key can add one
 * search term. App.Search then runs with default sorting, and each Full result becomes an item
 * whose value and text are both its ChartBundleJoinChartID string. A null or empty result gives
 * one placeholder item.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    public partial class ChartBundleJoinChart
    {
        
        public class ChartBundleJoinChartPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

        // Sorting and the optional search both use the name "ChartBundleJoinChart", not the ID
        // property name.
        var modifier = QueryModifier.EnsureDefaultSorting(null, "ChartBundleJoinChart");

                PagedResult<ChartBundleJoinChart.Full> items = null;

                bool fetch_items = true;

                // A null key, or a key that is not a ParameterDictionary, becomes an empty
                // dictionary, which means no search term.
                ParameterDictionary parameters = (key as ParameterDictionary) ?? new ParameterDictionary();

                
            // A search term is added only when the key is present and its value is non-null, using
            // the value's ToString text.
            if (parameters != null && parameters.ContainsKey(@"ChartBundleJoinChart")) {
var chart_bundle_join_chartobj = parameters[@"ChartBundleJoinChart"]; 
                if (chart_bundle_join_chartobj!=null)
                                    modifier.AddSearch("ChartBundleJoinChart", chart_bundle_join_chartobj.ToString());
                 
                }

                if (fetch_items) items = App.Search(modifier);
                // With no results, the list holds only "None to display", so it is never empty.
                if (items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }

                // Value and text are the same Guid string, for example the ID's default "D" format
                // text in both places.
                foreach (var obj in items) ret.Add(new PickListItem(Convert.ToString(obj.ChartBundleJoinChartID), Convert.ToString(obj.ChartBundleJoinChartID)));

                return ret;
            }

            /// <summary>
            /// The setter ignores any value, so the operating type stays fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ChartBundleJoinChart); } set { } }
            /// <summary>
            /// Supplies ChartBundleJoinChartView as the finder type for this picklist.
            /// </summary>
            public override Type FinderType { get { return typeof(ChartBundleJoinChartView); } }
        }
    }
}
