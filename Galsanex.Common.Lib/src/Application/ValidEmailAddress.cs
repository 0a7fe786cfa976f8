using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// This class represents a validation rule indicating that the property must be a valid email address following our regular expression pattern
    /// </summary>
    public class ValidEmailAddress : Validator
    {
        public override ValidationResult Validate(object PropertyValue, string PropertyName)
        {
            // Null, empty and non-string values pass; leave those to IsRequired.
            if (PropertyValue != null)
            {
                string strEmail = PropertyValue as string;

                if (!string.IsNullOrEmpty(strEmail))
                {
                    // look for an @ symbol // find the lastindex of "."
                    int EmailSetEquals = strEmail.IndexOf("@");
                    int EmailDotSlash = strEmail.LastIndexOf(".");
                    if (EmailSetEquals > -1 && EmailDotSlash > -1 && EmailDotSlash > EmailSetEquals)
                        return ValidationResult.Successful;

                    return ValidationResult.InvalidField(PropertyName, "The email address is invalid.");
                }
            }
            return ValidationResult.Successful;
        }
    }
}
