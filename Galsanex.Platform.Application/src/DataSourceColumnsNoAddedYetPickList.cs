/*
 * Lists the column names of an export map, given by the ExportMapID parameter, that are not yet
 * attached to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class DataSourceColumnsNoAddedYetPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();
            var exportMapID = parms.GetValueOr("ExportMapID", (Guid?)null);
            
            // A null key, a key that is not a ParameterDictionary, or a missing ExportMapID all
            // yield null rather than an empty list.
            if (!exportMapID.HasValue)
                return null;

            var columns = ExportMap.App.GetColumnsNotYetAttached(exportMapID.Value);
            
            // A single text-only entry tells the user nothing is left to add.
            if (columns == null || columns.Count == 0)
                return new List<PickListItem> { new PickListItem("No available columns; all have been added.") };

            // Each column name is both label and value.
            return columns.Select(x => new PickListItem(x, x)).ToList();
        }
    }
}
