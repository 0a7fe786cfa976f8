using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Web.SessionState;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class FilterCondition
    {

        /// <summary>
        /// Returns filter conditions in a standard picklist format
        /// </summary>
        public class FilterConditionPickList : PickList
        {
            /// <summary>
            /// Returns filter conditions
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();


                //Create a modifier so we get some decent sorting by the property name
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "PropertyName");

                
                PagedResult<FilterCondition.Full> conditions = null;

                //Execute the search if needed
                if (true)
                    conditions = FilterCondition.App.Search(modifier);

                //If no records were found, show the none to display indicator
                if (conditions == null || conditions.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };

                //Create our items based on the results
                foreach (FilterCondition.Full condition in conditions)
                    items.Add(new PickListItem(condition.PropertyName.ToString(), condition.FilterConditionID.ToString()));

                return items;
            }
            /// <summary>
            /// Returns the type wired for this request
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(FilterCondition);
                }
                // Assignments are ignored, so the type always stays FilterCondition.
                set
                {
                }
            }
            /// <summary>
            /// Returns the finder type wired for this request
            /// </summary>
            public override Type FinderType
            {
                // Finder actions on this picklist open FilterConditionView.
                get { return typeof(FilterConditionView); }
            }
        }
    }
}
