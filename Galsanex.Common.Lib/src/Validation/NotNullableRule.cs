/*
 * Business rule that reports "This is required." at Exception level for null and for placeholder
 * values of two types: a DateTime earlier than the cutoff built in code, and an empty Guid. Every
 * other non-null value passes. StopOnException is false and the error code is NOTNULLABLE.
 */
using System;

namespace Galsanex.Common.Lib.Validation
{
    public class NotNullableRule:BusinessRuleBaseClass
    {
        internal override ValidationResult Validate(object validate_value)
        {
            var error_message = "This is required.";

            if (validate_value == null)
            {
                return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = error_message };
            }
            else
            {
                // GetType on a boxed value reports the underlying type, so a DateTime? argument
                // arrives here as DateTime and is judged by the first branch.
                var type = validate_value.GetType();

                if (type == typeof(DateTime))
                {
                    // Any earlier value fails, default(DateTime) included; a value exactly at the
                    // cutoff passes.
                    if ((DateTime)validate_value < new DateTime(1753, 1, 2))
                    {
                        return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = error_message };
                    }
                }
                else if (type == typeof(Guid))
                {
                    if ((Guid)validate_value == System.Guid.Empty)
                    {
                        return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = error_message };
                    }
                }
                else if (type == typeof(DateTime?))
                {
                    var date_validate_value = ((DateTime?)validate_value);
                    if (date_validate_value == DateTime.MinValue || validate_value == null)
                    {
                        return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = error_message };
                    }
                }
            }

            return ValidationResult.Successful;
        }

        public override bool StopOnException
        {
            get { return false; }
        }

        public override string DefaultErrorCode
        {
            get { return "NOTNULLABLE"; }
        }
    }
}
