/*
 * Builds the choices for a credit type pick list. GetItems searches credit types through
 * CreditType.App.Search with Title as the default sort, in the order the search returns them, and
 * turns each result into one item. The two type properties name CreditType as the type being
 * listed and CreditTypeView as the finder view.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.ModelBinding;
using System.Web.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;


using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class CreditType : GalsanexPlatformObject<CreditType, tw_CreditType>, IFilterable
	{
		public class CreditTypePickList : PickList
		{
			public override List<PickListItem> GetItems(Object key = null)
			{
				List<PickListItem> Items = new List<PickListItem>();
				// Items are sorted by Title when no other sorting is given.
				var qm = QueryModifier.EnsureDefaultSorting(null, "Title");

				PagedResult<Full> results = null;

				bool Custom = true;
				ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();
				if (pd != null)
				{
				}

				if (Custom)
					results = CreditType.App.Search(qm);

				// An empty result still returns one item, "None to display", with a null value, so
				// callers never get an empty list.
				if (results == null || results.TotalRecords == 0)
				{
					return new List<PickListItem>() {
					    new PickListItem("None to display", null)
					};
				}

				foreach (Full dt in results)
					Items.Add(new PickListItem(dt.Title.ToString(), dt.CreditTypeID.ToString()));

				return Items;
			}

			public override Type OperatingOnType
			{
				get { return typeof(CreditType); }
				set { }
			}

			public override Type FinderType
			{
				get
				{
                    return typeof(Views.CreditTypeView);
				}
			}
		}
	}
}
