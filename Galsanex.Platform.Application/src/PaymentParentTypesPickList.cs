/*
 * Lists the payment parent types returned by GetAllParentTypes, each titled by its Title and
 * valued by its SystemClassID, in the returned order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
	public class PaymentParentTypesPickList : Galsanex.Common.Admin.Views.PickList{
		
		public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
		{
			var records = Payment.App.GetAllParentTypes(null);
			// A null or empty result yields a single placeholder item with a null value instead of
			// an empty list.
			if (records == null || records.Count <= 0)
			{
				List<Galsanex.Common.Admin.Views.PickListItem> nonefound = new List<Common.Admin.Views.PickListItem>();
				nonefound.Add(new Common.Admin.Views.PickListItem("No Types of Payments", null));
				return nonefound;
			}
			return records.Select(x => new Common.Admin.Views.PickListItem(x.Title, x.SystemClassID.ToString())).ToList();		}
	}
}
