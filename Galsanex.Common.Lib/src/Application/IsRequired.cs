using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// This class represents a validation rule that indicates the property is required and shall not have an empty value set (e.g., null or string.Empty)
    /// </summary>
    public class IsRequired : Validator
    {
        public IsRequired() { }
        public IsRequired(bool required) { }

        /// <summary>
        /// Empty means null, an empty string, DateTime.MinValue, or an empty Guid whether nullable
        /// or not.
        /// </summary>
        public override ValidationResult Validate(object PropertyValue, string PropertyName)
        {
            if (PropertyValue == null
                || (PropertyValue is string && string.IsNullOrEmpty(PropertyValue as string))
                || (PropertyValue is DateTime && (DateTime)PropertyValue == DateTime.MinValue)
                || (PropertyValue is Guid && (Guid)PropertyValue == Guid.Empty)
                || (PropertyValue is Guid? && (Nullable<Guid>)PropertyValue == System.Guid.Empty)
                )
                return ValidationResult.Exception(PropertyName, "Cannot be empty.", ValidationTypeOf == null ? null : ValidationTypeOf.Name);
            else
                return ValidationResult.Successful;
        }
    }
}
