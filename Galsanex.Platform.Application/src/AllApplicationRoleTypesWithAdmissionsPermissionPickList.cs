/*
 * Narrows the base list of application role types: when the current user lacks VIEW permission on
 * donations, every type whose application role code is DONOR is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class AllApplicationRoleTypesWithAdmissionsPermissionPickList: AllApplicationRoleTypesPickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var app_role_code = "DONOR";

            var ret = base.GetItems(key);

            // The check uses the Donation securable for the current user; with the permission
            // granted, all base items are kept as returned.
            var admissions_permission = PermissionHelper.UserHasPermission(new Donation().SecurableName, "VIEW");
            if (!admissions_permission)
            {
                var app_role_types = ApplicationRoleType.App.GetListByApplicationRoleCode(app_role_code);
                // The ids are converted to strings because item values are compared as strings in
                // the filter below.
                var app_type_ids = app_role_types.Select(x => x.ApplicationRoleTypeID.ToString());
                ret = ret.Where(x => !app_type_ids.Contains(x.Value)).ToList();
            }

            return ret;
        }
    }
}
