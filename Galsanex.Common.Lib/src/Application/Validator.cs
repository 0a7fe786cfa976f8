using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// This class represents a validation attribute placed on a property by the developer.
    /// </summary>
    public abstract class Validator : FieldConfigurationAttribute
    {
        /// <summary>
        /// Returns a single result for one property value; RunValidators merges them.
        /// </summary>
        public abstract ValidationResult Validate(object PropertyValue, string PropertyName);
        /// <summary>
        /// Set by the caller just before Validate so the result can name the owning type.
        /// </summary>
        public Type ValidationTypeOf{ get; set; }
	}
}
