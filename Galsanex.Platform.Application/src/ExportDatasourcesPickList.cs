/*
 * Lists the datasources whose ids arrive in the Datasources parameter, with title as label and id
 * as value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ExportDatasourcesPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();

            if (parms == null)
                return null;

            var dsIDs = parms.GetValueOr<List<Guid>>("Datasources", null);

            // No ids, or an empty list, returns null.
            if (dsIDs == null || dsIDs.Count == 0)
                return null;

            List<PickListItem> items = new List<PickListItem>();
            var matches = Datasources.DatasourceHelper.GetDatasources(dsIDs.ToArray());

            // Sorting runs after projection, so entries follow display title, not the order of the
            // ids passed in.
            if (matches != null)
                items = matches.Select(x => new PickListItem(x.DatasourceTitle(), x.DatasourceID().ToString())).OrderBy(x => x.Text).ToList();

            return items;
        }
    }
}
