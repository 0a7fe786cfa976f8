/*
 * Lists active core requirement joins, and labels each one with its requirement title and the
 * program or program group it applies to.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class CoreRequirementJoinsFullPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A null PagedData makes the method return null, while an empty one gives an empty
            // list.
            var data = CoreRequirementJoin.App.Search().PagedData;

            if (data == null)
                return null;

            var RetType = new List<PickListItem>();

            // Inactive requirements are dropped. Sorting is by requirement title, then by
            // ProgramOrder, or by ProgramGroupOrder when ProgramOrder is null.
            foreach (var item in data.Where(x => x.CoreRequirementActive).OrderBy(x => x.CoreRequirementTitle).ThenBy(x => x.ProgramOrder ?? x.ProgramGroupOrder))
            {
                // Only a CaptureType of exactly "Program Group" uses the group title, and any
                // other value uses ProgramTitle.
                var program = item.CaptureType == "Program Group" ? item.ProgramGroupTitle : item.ProgramTitle;
                program = string.Format("{0} - {1}", item.CoreRequirementTitle, program);
                RetType.Add(new PickListItem(program, item.CoreRequirementJoinID.ToString()));
            }

            return RetType;
        }
    }
}
