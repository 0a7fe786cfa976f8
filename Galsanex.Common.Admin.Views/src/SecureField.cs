/*
 * Property attribute naming a permission as a securable name plus a permission code, and packaging
 * the pair as a ViewSecurity. The name comes either straight from a string or from the
 * SecurableName of a new instance of a type that implements ISecurable.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    [AttributeUsage(System.AttributeTargets.Property)]
    public class SecureField : FieldConfigurationAttribute
    {
        public SecureField(System.Type securable_type, string permission_code)
        {
            if (securable_type == null)
                throw new System.Exception("A null securable_type was provided to SecureField.");
            if (string.IsNullOrEmpty(permission_code))
                throw new System.Exception("An empty permission code was provided to SecureField.");

            // securable_type needs a public parameterless constructor or Activator throws; a type
            // that does not implement ISecurable leaves implies null and fails the check below.
            ISecurable implies = Activator.CreateInstance(securable_type) as ISecurable;
            if (implies == null)
                throw new System.Exception("The securable_type must implement ISecurable for it to be used with SecureField!");

            _permissionable_name = implies.SecurableName;
            _permission_code = permission_code;
        }

        /// <summary>
        /// The code is checked before the name, so when both are empty the permission code message
        /// is thrown.
        /// </summary>
        public SecureField(string permissionable_name, string permission_code)
        {
            if (string.IsNullOrEmpty(permission_code))
                throw new System.Exception("An empty permission code was provided to SecureField.");
            if (string.IsNullOrEmpty(permissionable_name))
                throw new System.Exception("An empty permissionable name was provided to SecureField.");

            _permissionable_name = permissionable_name;
            _permission_code = permission_code;
        }

        private string _permissionable_name { get; set; }
        private string _permission_code { get; set; }

        /// <summary>
        /// Builds a new ViewSecurity from the stored pair on each call.
        /// </summary>
        public ViewSecurity GetSecurity()
        {
            return new ViewSecurity(_permissionable_name, _permission_code);
        }
    }
}
