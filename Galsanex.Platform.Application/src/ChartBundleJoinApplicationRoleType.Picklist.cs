/*
 * Builds the picklist of ChartBundleJoinApplicationRoleType records. A ParameterDictionary key can
 * narrow the search to one ID. The method runs App.Search with a modifier sorted by the ID column.
 * Each Full result becomes an item whose value and text are both the record's Guid string. An
 * empty or null result gives a single placeholder item instead of an empty list.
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
    public partial class ChartBundleJoinApplicationRoleType
    {
        
        public class ChartBundleJoinApplicationRoleTypePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

        // Starts from no existing modifier and asks for default sorting on
        // ChartBundleJoinApplicationRoleTypeID.
        var modifier = QueryModifier.EnsureDefaultSorting(null, "ChartBundleJoinApplicationRoleTypeID");

                PagedResult<ChartBundleJoinApplicationRoleType.Full> items = null;

                bool fetch_items = true;

                // A null key, or a key of any other type, becomes an empty dictionary, so no
                // filter is added.
                ParameterDictionary parameters = (key as ParameterDictionary) ?? new ParameterDictionary();

                
            // Adds a search only when the key exists and its value is non-null. The value is
            // passed as its ToString text.
            if (parameters != null && parameters.ContainsKey(@"ChartBundleJoinApplicationRoleTypeID")) {
var chart_bundle_join_application_role_type_idobj = parameters[@"ChartBundleJoinApplicationRoleTypeID"]; 
                if (chart_bundle_join_application_role_type_idobj!=null)
                                    modifier.AddSearch("ChartBundleJoinApplicationRoleTypeID", chart_bundle_join_application_role_type_idobj.ToString());
                 
                }

                if (fetch_items) items = App.Search(modifier);
                // Both a null result and zero TotalRecords return one "None to display" item, so
                // callers never get an empty list.
                if (items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }

                // Value and text are the same string. A record whose ID is a given Guid shows that
                // Guid's "D" format text on both sides.
                foreach (var obj in items) ret.Add(new PickListItem(Convert.ToString(obj.ChartBundleJoinApplicationRoleTypeID), Convert.ToString(obj.ChartBundleJoinApplicationRoleTypeID)));

                return ret;
            }

            /// <summary>
            /// The setter discards assignments, so the type is always
            /// ChartBundleJoinApplicationRoleType.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ChartBundleJoinApplicationRoleType); } set { } }
            /// <summary>
            /// Names the view type used as this picklist's finder.
            /// </summary>
            public override Type FinderType { get { return typeof(ChartBundleJoinApplicationRoleTypeView); } }
        }
    }
}
