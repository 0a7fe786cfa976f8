/*
 * Builds the pick list of gradebook scale items, showing each item's symbol and using its id as
 * the value. GetItems runs the App search sorted by Abbreviation and turns each returned row into
 * one entry. The type properties point the framework at GradebookScaleItem and its view.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class GradebookScaleItem
    {
       public class GradebookScaleItemPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();

                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Abbreviation");  //by default sorting by abbreviation

                PagedResult<GradebookScaleItem.Full> results = null;

                bool forWhatIT = true;
                ParameterDictionary parmDict = key as ParameterDictionary ?? new ParameterDictionary();

                if (forWhatIT)
                    results = App.Search(qm);

                // A null or empty result still yields a single entry, None to display, whose value
                // is null, so the returned list is never empty.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>()
                    {
                        new PickListItem("None to display", null)
                    };
                }

                foreach (var n in results)
                    ret.Add(new PickListItem(Convert.ToString(n.Abbreviation), Convert.ToString(n.GradebookScaleItemID)));

                return ret;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(GradebookScaleItem);
                }
                // Assignments are ignored, and the getter always reports GradebookScaleItem.
                set
                {
                }
            }
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.GradebookScaleItemView);
                }
            }
        }
    }
}
