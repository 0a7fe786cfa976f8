/*
 * Lists the multi-part forms that GetBySystemClassID returns for the enrollment class, sorted by
 * title and valued by form ID; the key is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public class MultiPartFormsForEnrollmentPickList : Galsanex.Common.Admin.Views.PickList{
		
		public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
		{
			
			
			var records=MultiPartForm.App.GetBySystemClassID(new Enrollment().GetSystemClassId(), null);
			return records.OrderBy(x=>x.Title).Select(x => new Common.Admin.Views.PickListItem(x.Title, x.MultiPartFormID.ToString())).ToList();
		}
	}
}
