/*
 * Turns the external database names known to the import log map into pick list items. Each item
 * uses the name as both label and value, in the order the names are returned.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public class PersonExternalDBNamePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<string> db_names = ImportLogMap.App.GetExternalDBNames();
            List<PickListItem> toReturn = new List<PickListItem>();

            foreach (string s in db_names) toReturn.Add(new PickListItem(s, s));

            return toReturn;
        }
    }
}
