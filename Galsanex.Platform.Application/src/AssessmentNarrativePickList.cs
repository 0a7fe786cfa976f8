/*
 * Builds the picklist of assessment narratives. Each search result becomes an item labelled with
 * its narrative text and keyed by its ID, ordered by text. When nothing is found, the list holds a
 * single placeholder item.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class AssessmentNarrative
    {
        public class AssessmentNarrativePickList : Galsanex.Common.Admin.Views.PickList
        {
            public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Galsanex.Common.Admin.Views.PickListItem>();
                // Requests default sorting on NarrativeText before the search.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "NarrativeText");
                PagedResult<AssessmentNarrative.Full> assessmentnarrative = null;
                ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (dict != null)
                {
                } 
                
                if (true)
                    assessmentnarrative = AssessmentNarrative.App.Search(modifier);

                // A null result or a total of zero records gives a one-item list built from the
                // label text alone.
                if (assessmentnarrative == null || assessmentnarrative.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }
                
                foreach (var item in assessmentnarrative)
                    items.Add(new PickListItem(item.NarrativeText.ToString(), item.AssessmentNarrativeID.ToString()));

                return items;
            }

            /// <summary>
            /// The setter ignores assignments, so OperatingOnType always reports
            /// AssessmentNarrative.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(AssessmentNarrative);
                }
                set
                {
                }
            }

            /// <summary>
            /// Names the view class used to find narratives from this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.AssessmentNarrativeView);
                }
            }
        }

        
    }
}
