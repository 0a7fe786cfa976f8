/*
 * Lists every published filter as a picklist item. Each item's value is the filter ID, and its
 * label shows the title of the type the filter works on, the filter's title and its last count. A
 * null search result gives an empty list.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class FilterAllPickList : PickList
    {
        #region public override System.Collections.Generic.List<PickListItem> GetItems(object Key)

        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            List<PickListItem> list = new List<PickListItem>();

            var result = Filter.App.SearchPublished(null);
            
            if(result != null)
            {
                // OrderBy is stable, so the second sort groups by OperatingOnTitle while keeping
                // title order inside each group.
                foreach (Filter.Full f in result.OrderBy(x => x.Title).OrderBy(x => x.OperatingOnTitle))
                {
                    // Example label "Orders: Open (last count: none)" appears when LastCount has
                    // no value.
                    list.Add(new PickListItem(string.Format("{0}: {1} (last count: {2})", f.OperatingOnTitle, f.Title, !f.LastCount.HasValue ? "none" : f.LastCount.ToString()), f.FilterID.ToString()));
                }
            }

            return list;
        }

        #endregion

        #region public override System.Type OperatingOnType

        public override System.Type OperatingOnType { get { return typeof(Filter); } set { } }

        #endregion
    }
}
