/*
 * Business rule that fails with an Exception-level result and the message "This field cannot be
 * empty." for null or an empty string; any other non-null value, a whitespace string included,
 * passes. StopOnException is false and the error code is NOTNULLOREMPTYSTRING.
 */
namespace Galsanex.Common.Lib.Validation
{
    public class DoNotAllowNullOrEmptyStringRule:BusinessRuleBaseClass
    {
        internal override ValidationResult Validate(object validate_value)
        {
            var valid = true;
            var error_message = "This field cannot be empty.";

            if (validate_value == null)
            {
                valid = false;
            }
            else
            {
                var type = validate_value.GetType();
                // Only strings are checked for emptiness; e.g. 0 or Guid.Empty pass.
                if (type == typeof(string) && string.IsNullOrEmpty((string)validate_value)) valid = false;
            }

            if (valid) return ValidationResult.Successful;

            return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = error_message };
        }

        public override bool StopOnException
        {
            get { return false; }
        }

        public override string DefaultErrorCode
        {
            get { return "NOTNULLOREMPTYSTRING"; }
        }
    }
}
