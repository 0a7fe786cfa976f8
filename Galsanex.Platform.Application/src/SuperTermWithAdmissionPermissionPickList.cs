/*
 * Passes the base super term items through unchanged, with no filtering added.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class SuperTermWithAdmissionPermissionPickList : SuperTerm.SuperTermPickList
    {
		public override List<PickListItem> GetItems(object key)
		{
			var ret = base.GetItems(key);
			return ret;
		}
	}
}
