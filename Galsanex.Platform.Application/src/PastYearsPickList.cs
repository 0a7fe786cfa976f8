/*
 * Lists the years from 2000 through last year, as strings used for both label and value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{

    public class PastYearsPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> RetType = new List<PickListItem>();
            // Subtracting one year from the current date leaves out the current year, so the list
            // holds current year minus 2000 items.
            var end = DateTime.Now.AddYears(-1).Year;

            for (var i = 2000; i <= end; i++)
            {
                var year = i.ToString();
                RetType.Add(new PickListItem(year, year));
            }

            return RetType;
        }
    }
}
