/*
 * Answers permission checks: a code on a named item, a code on an object by ID, and whether a
 * user, implicit or given, holds any permission.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.Security;

namespace Galsanex.Common.Lib.Security
{
    public interface IPermissionProvider
    {
        bool UserHasPermission(string permissionable_name, string permission_code);
        bool UserHasAtLeastOnePermission();
        bool UserHasAtLeastOnePermission(MembershipUser user);
        bool UserHasObjectPermission(Guid ObjectID, string permissioncode);
    }
}
