/*
 * Builds a pick list of all matriculation statuses from an unfiltered search, labelled by title
 * and valued by status ID. The key is not used.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class AdmissionsOnlyStatusPickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            var items = new List<PickListItem>();
            var matStats = MatriculationStatus.App.Search();

            // An absent or empty search result yields an empty list rather than null.
            if (matStats != null && matStats.TotalRecords > 0)
            {
                foreach (var ms in matStats.PagedData)
                    items.Add(new PickListItem(ms.Title, ms.MatriculationStatusID.ToString()));
            }

            return items;
        }

        /// <summary>
        /// FinderType is overridden to report null.
        /// </summary>
        public override Type FinderType
        {
            get
            {
                return null;
            }
        }

    }
}
