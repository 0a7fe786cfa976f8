/*
 * Declares lookups that return pick list items by pick list identifier or type.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Common.Admin.Interfaces
{
	public interface IPicklistDatabaseAccess
	{
		List<PickListItem> GetPickListItems(Guid PicklistID);
		List<PickListItem> GetPickListItems(Type PicklistType);
	}
}
