/*
 * Lists role names from the membership provider's role list, using each name as both text and
 * value, and reports the provider's Role type as the type it operates on.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public class RolePickList : PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			var list = new List<PickListItem>();
			var roles = PermissionSqlMembershipProvider.GetRoleList();
			// A null role result gives an empty list.
			if (roles != null)
			{
				foreach (var role in roles.PagedData) list.Add(new PickListItem(role.RoleName, role.RoleName));
			}
			return list;
		}

		public override Type OperatingOnType
		{
			get { return typeof(PermissionSqlMembershipProvider.Role); }
			// Assignments are ignored, so the reported type never changes.
			set { }
		}
	}
}
