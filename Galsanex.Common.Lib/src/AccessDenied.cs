/*
 * Exception that carries the name of the item access was refused on and the permission code
 * involved, set through the two-argument constructor or the properties.
 */
using System;

namespace Galsanex.Common.Lib
{
    public class AccessDenied : Exception
    {
        public String PermissionableName { get; set; }
        public string PermissionCode { get; set; }

        public AccessDenied() { }
        public AccessDenied(string PermissionableName, string PermissionCode)
        {
            this.PermissionableName = PermissionableName;
            this.PermissionCode = PermissionCode;
        }
    }
}
