/*
 * Lists the permission codes from the unique code lookup, each used as both text and value; a null
 * result gives an empty list rather than null.
 */
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class PermissionCodeUniquePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            var codes = Permission.App.GetUniquePermissionCodeList();
            if (codes != null)
            {
                foreach (var code in codes)
                    list.Add(new PickListItem(code, code));
            }

            return list;
        }
    }
}
