/*
 * Supplies picker entries for DonorProfileJoin records. GetItems runs an App search sorted by
 * DonorProfileJoinID, optionally narrowed to a single ID passed in a ParameterDictionary. Each
 * result becomes an item whose label and value are both that ID.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using WhereExtensions = Galsanex.Common.Lib.WhereExtensions;

namespace Galsanex.Platform.Application
{
	partial class DonorProfileJoin
	{
		public class DonorProfileJoinPickList : PickList
		{
			public override List<PickListItem> GetItems(Object key)
			{
				List<PickListItem> PickLists = new List<PickListItem>();
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "DonorProfileJoinID");
				PagedResult<DonorProfileJoin.Full> data = null;
				var allowsearch = true;
				// Any key that is not a ParameterDictionary, including null, becomes an empty
				// dictionary, so the search runs without the ID filter.
				ParameterDictionary cmd = (key as ParameterDictionary) ?? new ParameterDictionary();

				if(cmd != null && cmd.ContainsKey("DonorProfileJoinID"))
				{
					var o_DonorProfileJoinID_ = cmd["DonorProfileJoinID"];
					if(o_DonorProfileJoinID_ != null) modifier.AddSearch("DonorProfileJoinID", o_DonorProfileJoinID_.ToString());
				}
				if(allowsearch) data = DonorProfileJoin.App.Search(modifier);
				// With no matches the list holds one placeholder whose value is null instead of
				// being empty.
				if(data == null || data.TotalRecords == 0) return new List<PickListItem>() {
						new PickListItem("None exist, one will be automatically generated...", (string)null)
				};
				foreach(var o in data)
				{
					PickLists.Add(new PickListItem(Convert.ToString(o.DonorProfileJoinID), Convert.ToString(o.DonorProfileJoinID)));
				}
				
				return PickLists;
			}
 
			public override Type OperatingOnType
			{
				get { return typeof(DonorProfileJoin); }
				// The setter discards the assigned value, so the type stays DonorProfileJoin.
				set { ; }
			}
			
			public override Type FinderType
			{
				get { return typeof(Galsanex.Platform.Application.Views.DonorProfileJoinView); }
			}
			
		}
	}

}
