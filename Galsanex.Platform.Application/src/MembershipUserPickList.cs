/*
 * Lists all membership users by user name, with the provider's user key as the value, and switches
 * to a text box when the list is empty.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	public class MembershipUserPickList : PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
            MembershipUserCollection users = Membership.GetAllUsers();
			List<PickListItem> items = new List<PickListItem>();
			// Every user is loaded in one call, with no paging.
			foreach (MembershipUser user in users) items.Add(new PickListItem(user.UserName, user.ProviderUserKey.ToString()));
			return items;
		}

		public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
		{
			config.Mode = PicklistMode.TextBoxOnEmpty;
			return config;
		}
	}
}
