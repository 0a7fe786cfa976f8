/*
 * Lists every role from the configured ASP.NET role provider whose name starts with jalmevo in any
 * letter case, using the role name as both text and value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class JalmeVoRolesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            // An empty role array gives an empty list.
            var roles = Roles.GetAllRoles();
            foreach (var role in roles)
            {
                // Prefix match ignores case by lowering with the current culture, so
                // "JalmeVo_Admin" is included.
                if (role.ToLower().StartsWith("jalmevo"))
                    list.Add(new PickListItem(role, role));
            }

            return list;
        }
    }
}
