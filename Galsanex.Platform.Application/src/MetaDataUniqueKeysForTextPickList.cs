/*
 * Lists the metadata keys returned by GetUniqueKeysForText, each used as both text and value, in
 * the order returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class MetaDataUniqueKeysForTextPickList: PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var keys = MetaDataValue.App.GetUniqueKeysForText();
            return keys.Select(x => new PickListItem(x, x)).ToList();
        }
    }
}
