/*
 * Removes the DONOR role code from the base role code list when the current user lacks VIEW
 * permission on donations; otherwise the base list comes back unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ApplicationRoleCodeWithAdmissionsPermissionPickList: ApplicationRoleCodePickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            string donor_code = "DONOR";

            var ret = base.GetItems(key);
            var admissions_permission = PermissionHelper.UserHasPermission(new Donation().SecurableName, "VIEW");
            // The match is an exact, case-sensitive comparison on the item value.
            if (!admissions_permission) ret = ret.Where(x => x.Value != donor_code).ToList();
            return ret;
        }
    }
}
