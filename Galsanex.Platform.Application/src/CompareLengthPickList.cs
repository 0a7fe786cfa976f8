/*
 * Offers length choices from 3 to 10, plus a leading All item whose value is null, and lets users
 * enter values that are not in the list.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CompareLengthPickList : PickList
    {

        #region PickList Size Options

        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>(){new PickListItem("All", null)};

            // The bound of 11 is exclusive, so the last item is 10; the text and the value are the
            // same digit string.
            for (int i = 3; i < 11; i++)
            {
                list.Add(new PickListItem(i.ToString(), i.ToString()));
            }

            return list;
        }
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.AllowNew = true;
            return config;
        }

        #endregion PickList Size Options
    }

}
