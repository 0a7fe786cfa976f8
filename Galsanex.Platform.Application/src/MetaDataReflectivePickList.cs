/*
 * Lists the distinct stored values for one metadata key, named by the Key parameter, and skips
 * values that are null or only whitespace.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class MetaDataReflectivePickList: PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parameters = key as ParameterDictionary ?? new ParameterDictionary();
            if (parameters == null) return null;

			var meta_key = parameters.GetValueOr<string>("Key", null);
			// A missing or empty Key returns null instead of an empty list.
			if (string.IsNullOrEmpty(meta_key)) return null;

			var list = new List<PickListItem>();
			var items = MetaDataValue.App.GetUniqueValuesForKey(meta_key);
			if (items != null && items.Count > 0)
			{
				// Blank values are tested after trimming, but values are added untrimmed, so " a"
				// and "a" stay as separate items.
				foreach (var item in items)
					if (!string.IsNullOrEmpty((item ?? "").Trim()))
						list.Add(new PickListItem(item, item));
			}
			return list;
		}
    }
}
