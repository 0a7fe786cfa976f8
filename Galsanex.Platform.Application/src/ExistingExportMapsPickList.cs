/*
 * Lists the export maps that ExportMap.App returns for the datasource ids in the Datasources
 * parameter, labelled by title and keyed by map id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExistingExportMapsPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();

            if (parms == null)
                return null;

            var dsIDs = parms.GetValueOr<List<Guid>>("Datasources", null);

            // A missing or empty id list returns null, while a null lookup result gives an empty
            // list.
            if (dsIDs == null || dsIDs.Count == 0)
                return null;

            List<PickListItem> items = new List<PickListItem>();
            var matches = ExportMap.App.GetForDatasources(dsIDs.ToArray());

            if (matches != null)
                items = matches.Select(x => new PickListItem(x.Title, x.ExportMapID.ToString())).ToList();

            return items;
        }
    }
}
