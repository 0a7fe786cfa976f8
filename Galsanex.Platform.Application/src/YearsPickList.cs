/*
 * Lists a fixed span of years as strings used for both label and value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class YearsPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> RetType = new List<PickListItem>();

            // The bounds are constants, not the clock: 2000 to 2030 inclusive gives 31 items.
            for (var i = 2000; i <= 2030; i++)
            {
                var year = i.ToString();
                RetType.Add(new PickListItem(year, year));
            }

            return RetType;
        }
    }
}
