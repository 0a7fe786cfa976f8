/*
 * Lists the multi-part forms belonging to the record class of a request batch type, sorted by
 * title and valued by form ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public class MultiPartFormsDynamicPickList : Galsanex.Common.Admin.Views.PickList{
		
		public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
		{
			
			Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();
			Guid? batchTypeID = pd.GetValueOr<Guid?>("BatchTypeID", null);
			if (!batchTypeID.HasValue) return null;
			// The batch type named by the key's BatchTypeID supplies the SystemClassID that
			// selects the forms; when BatchTypeID is absent, the method returns null.
			var type = MultiPartFormRequestBatchTypeHelper.GetByID(batchTypeID.Value);
			int systemClassID = type.SystemClassID;
			var records=MultiPartForm.App.GetBySystemClassID(systemClassID, null);
			return records.OrderBy(x=>x.Title).Select(x => new Common.Admin.Views.PickListItem(x.Title, x.MultiPartFormID.ToString())).ToList();
		}
		
	}
}
