/*
 * Offers four chart grouping choices, and three of the four labels differ from their stored
 * values.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class ChartGroupByPickList : Galsanex.Common.Admin.Views.PickList
    {
        
        /// <summary>
        /// Program is stored as "Program" but shown as "Programs", and ProgramGroup is stored as
        /// "Program Group" but shown as "ProgramGroups". DataColumns is shown as "Lead Statuses",
        /// and only DateRanges uses the same text for both.
        /// </summary>
        public const string Program = "Program";
        public const string ProgramGroup = "Program Group";
        public const string DateRanges = "Date Ranges";
        public const string DataColumns = "Data Columns";

        /// <summary>
        /// Gets the Items.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override List<PickListItem> GetItems(object key)
        {
            // The list order is Lead Statuses, Date Ranges, Programs, ProgramGroups, which is not
            // the order of the constants.
            return new List<PickListItem>(){
                new PickListItem("Lead Statuses", DataColumns),
                new PickListItem(DateRanges, DateRanges),
                new PickListItem("Programs", ChartGroupByPickList.Program),
                new PickListItem("ProgramGroups", ChartGroupByPickList.ProgramGroup),
            };
        }
    }
}
