/*
 * Offers a single chart type, Bar, whose label and stored value are both the Bar constant. Adding
 * a type needs both a new constant and a new item here.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class ChartTypePickList : Galsanex.Common.Admin.Views.PickList
    {
        public const string Bar = "Bar";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(){
                new PickListItem(Bar, Bar),
            };
        }
    }
}
