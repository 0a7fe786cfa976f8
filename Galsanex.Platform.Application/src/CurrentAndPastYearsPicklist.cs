/*
 * Lists every year from 2000 up to and including the current local year, as strings used for both
 * label and value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{

    public class CurrentAndPastYearsPicklist : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> RetType = new List<PickListItem>();
            // The end year is read on every call, so the list gains an item each new year and
            // holds current year minus 1999 items.
            var end = DateTime.Now.Year;

            for (var i = 2000; i <= end; i++)
            {
                var year = i.ToString();
                RetType.Add(new PickListItem(year, year));
            }

            return RetType;
        }

    }
}
