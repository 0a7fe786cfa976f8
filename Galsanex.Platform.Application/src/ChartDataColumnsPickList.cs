/*
 * Lists all chart data columns from ChartDataColumnHelper.GetAllDataColumns, sorted alphabetically
 * by title.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class ChartDataColumnsPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {

            var all = ChartDataColumnHelper.GetAllDataColumns();

            // The title is shown and the column's ID becomes the value, so changing a title moves
            // the item in the list without changing what is stored.
            return all.OrderBy(x => x.Title).Select(x => new PickListItem(x.Title, x.ID)).ToList();
        }
    }
}
