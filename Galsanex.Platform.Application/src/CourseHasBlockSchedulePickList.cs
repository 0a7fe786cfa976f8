/*
 * Supplies a filter choice between block courses only and courses without a block schedule, stored
 * as the strings "true" and "false"; the key is ignored.
 */
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CourseHasBlockSchedulePickList : PickList
    {
        #region IPickList Members

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Block Courses Only","true"),
                new PickListItem("Not Block Courses","false")
            };
        }

        #endregion
    }
}
