/*
 * Lists all metadata groups, found by a search with no criteria, sorted by title, with each group
 * id as the value; a null or empty result gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class SystemMetaDataGroupPickList : PickList
    {
		public override List<PickListItem> GetItems(object key)
		{
			var list = new List<PickListItem>();
			PagedResult<MetaDataGroup.Full> ret = MetaDataGroup.App.Search(null);
			if (ret != null && ret.Count > 0)
			{
                foreach (MetaDataGroup.Full group in ret.OrderBy(x => x.Title))
                    list.Add(new PickListItem(group.Title, group.MetaDataGroupID.ToString()));
            }
			return list;
		}
    }
}
