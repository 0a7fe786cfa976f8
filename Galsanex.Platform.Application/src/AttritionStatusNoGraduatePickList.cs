/*
 * Reuses the full attrition status list and drops the entry whose value is Graduated, keeping the
 * other three in their original order. The key is not used.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class AttritionStatusNoGraduatePickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            List<PickListItem> full = new AttritionStatusesPickList().GetItems(null);
            return full.Where(x => x.Value != AttritionStatusesPickList.Graduated).ToList();
        }
    }
}
