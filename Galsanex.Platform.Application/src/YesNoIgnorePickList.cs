/*
 * Supplies a three-way Yes, No or Ignore choice. Yes and No store the strings "true" and "false",
 * and Ignore stores a null value rather than a string.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class YesNoIgnorePickList : Galsanex.Common.Admin.Views.PickList
    {
        #region IPickList Members

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> returnList = new List<PickListItem>();
            returnList.Add(new PickListItem("Yes", "true"));
            returnList.Add(new PickListItem("No", "false"));
            returnList.Add(new PickListItem("Ignore", null));

            return returnList;
        }

        #endregion
    }
}
