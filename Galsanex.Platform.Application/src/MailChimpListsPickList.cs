/*
 * Lists the managed MailChimp lists sorted by name, showing each list name with the list id as the
 * value; a null response, or a response with null data, gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.MailChimp.Lib;
using MailChimp.Lists;

namespace Galsanex.Platform.Application
{
	public class MailChimpListsPickList : PickList
	{
        public override List<PickListItem> GetItems(object key)
		{
            var list = new List<PickListItem>();
            var lists = ListManagement.GetManagedLists();
            if (lists != null && lists.Data != null)
            {
                foreach (var livelist in lists.Data.OrderBy(x => x.Name))
                {
                    list.Add(new PickListItem(livelist.Name, livelist.Id));
                }
            }
            return list;
        }
	}
}
