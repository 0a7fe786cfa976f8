/*
 * Supplies a Yes or No choice for counting toward GPA. The stored values are the strings "true"
 * and "false", not booleans, and the key is ignored.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CountTowardGPAPickList : PickList
    {
        #region IPickList Members

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Yes","true"),
                new PickListItem("No","false")
            };
        }

        #endregion
    }
}
