/*
 * Offers calendar colour choices shown as HTML swatches, one per numbered calendar style.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class CalendarColorPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> Ret_Val = new List<PickListItem>();
            
            // The loop runs i from 1 to 29, giving 29 items. For i = 3 the label is a div with
            // class "x-cal-3-ad" padded with eight non-breaking spaces, and the value is "3".
            for (var i = 1; i < 30; i++)
            {
                Ret_Val.Add(new PickListItem(string.Format("<div class='x-cal-{0}-ad'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</div>", i), i.ToString()));
            }

            return Ret_Val;
        }

    }
}
