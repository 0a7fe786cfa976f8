/*
 * Validator that enforces an optional minimum and maximum text length.
 */
using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// This class represents a validation rule indicating the property has a maximum range of letters allowed
    /// </summary>
    public class StringLength : Validator
    {
        private Nullable<int> Minimum = null;
        private Nullable<int> Maximum = null;

        public StringLength(int Max)
        {
            Maximum = Max;
        }

        public StringLength(int Min, int Max)
        {
            Maximum = Max;
            Minimum = Min;
        }

        public override ValidationResult Validate(object PropertyValue, string PropertyName)
        {
            if (Minimum == null && Maximum == null)
                return ValidationResult.Successful;

            // A null value fails only when a minimum is set.
            if (PropertyValue == null)
            {
                if(Minimum != null)
                    return ValidationResult.Exception(PropertyName, string.Format("Must be at least {0} characters.", Minimum));
                
            }
            else
            {   
                
                    // Values that are not strings are measured as an empty string, so they can
                    // only fail the minimum.
                    string strProp = PropertyValue as string ?? "";
                    int length = strProp.Length;
                    if(Minimum != null && length < Minimum)
                        return ValidationResult.Exception(PropertyName, string.Format("Must be at least {0} characters.", Minimum));
                    // For example, Max 10 with 13 characters produces "please remove 3
                    // characters".
                    if(Maximum != null && length > Maximum)
                        return ValidationResult.Exception(PropertyName, string.Format("Must be {0} characters or less, please remove {1} characters.", Maximum.Value, strProp.Length - Maximum.Value));
            }

            return ValidationResult.Successful;
        }
    }
}
