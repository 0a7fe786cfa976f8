/*
 * Server-side pick list of health care providers: it searches all providers sorted by Type and
 * turns each into an item labelled with its Type and valued with its id string.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    partial class HealthCareProvider
    {

        public class HealthCareProviderPickList : PickList
        {
            public override Type OperatingOnType
            {
                get { return typeof(HealthCareProvider); }
                // The setter ignores assigned values, so the type stays HealthCareProvider.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(HealthCareProviderView); }
            }

            public override List<PickListItem> GetItems(object key)
            {
                var lst = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Type");
                PagedResult<Full> records = null;
                var will_process = true;

                if (will_process)
                {
                    records = App.Search(modifier);
                }

                // With no records the list holds a single placeholder item whose value is null, so
                // callers never get an empty list.
                if (records == null || records.TotalRecords == 0)
                {
                    return new List<PickListItem>(0) { new PickListItem("None to display", null) };
                }

				foreach (var r in records)
                {
                    // Providers sharing a Type produce items with the same label, told apart only
                    // by their id values.
                    lst.Add(new PickListItem(Convert.ToString(r.Type), Convert.ToString(r.HealthCareProviderID)));
                }
                return lst;
            }
        }

		#region Additional type-strong classes
        public class SystemFilters
        {
        }
		#endregion
    }
}
