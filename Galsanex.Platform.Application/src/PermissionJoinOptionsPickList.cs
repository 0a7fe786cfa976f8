/*
 * Offers the None, Allow and Deny join options; the no_labels constructor blanks every label,
 * while the values stay None, Allow and Deny.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	public class PermissionJoinOptionsPickList : PickList
	{
		/// <summary>
		/// This is false by default, so the parameterless constructor shows the labels.
		/// </summary>
		bool _no_labels = false;
		public PermissionJoinOptionsPickList() 
		{ 
		}

		public PermissionJoinOptionsPickList(bool no_labels)
		{ 
			_no_labels = no_labels;
		}

		public override List<PickListItem> GetItems(object key)
		{
			var list = new List<PickListItem>();

			list.Add(new PickListItem(_no_labels ? "" : "None", "None"));
			list.Add(new PickListItem(_no_labels ? "" : "Allow", "Allow"));
			list.Add(new PickListItem(_no_labels ? "" : "Deny", "Deny"));

			return list;
		}
	}
}
