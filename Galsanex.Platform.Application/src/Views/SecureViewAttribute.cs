using System;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Names the securable a view is secured under and the permission it asks for:
    /// [SecureView("Roles", "VIEW")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class SecureViewAttribute : Attribute
    {
        public SecureViewAttribute(string SecurableName, string Permission)
        {
            this.SecurableName = SecurableName;
            this.Permission = Permission;
        }

        public string SecurableName { get; private set; }
        public string Permission { get; private set; }
    }
}
