/*
 * Holds the permission a view or tree node needs, as a securable name and a permission code, and
 * asks PermissionHelper whether the current user has that permission.
 */
using System;
using Galsanex.Common.Lib;
using System.Web;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public class ViewSecurity
    {
        public const string VIEW = "VIEW";

        public ViewSecurity(Type securable_type, string permission_code = VIEW)
        {
            this.PermissionCode = permission_code;
            if (securable_type != null)
            {
                // Builds an instance only to read its SecurableName, so the type needs a public
                // parameterless constructor; with a null type PermissionableName stays unset.
                var i = Activator.CreateInstance(securable_type);
                var s = i as ISecurable;
                if (s == null) throw new Exception("A securable type (" + securable_type.Name + ") was provided to a view but does not implement ISecurable.");
                PermissionableName = s.SecurableName;
            }
        }

        public ViewSecurity(string permissionable_name, string permission_code)
        {
            PermissionableName= permissionable_name;
            PermissionCode = permission_code;
        }
        public string PermissionableName { get; set; }
        public string PermissionCode { get; set; }

        public bool IsSecure()
        {
            return PermissionHelper.UserHasPermission(this.PermissionableName, this.PermissionCode);
        }
    }
}
