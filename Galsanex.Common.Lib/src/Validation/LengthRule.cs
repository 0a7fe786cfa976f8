/*
 * Business rule that checks a string's length against a range set at construction. Null,
 * non-string values and empty strings pass, so an empty string passes even when the minimum is
 * above zero. Failures are Exception-level results carrying MIN or MAX as secondary code and the
 * bound as AdditionalData.
 */
using System;

namespace Galsanex.Common.Lib.Validation
{
    public class LengthRule : BusinessRuleBaseClass
    {
        private int _min = 0;
        private int _max = 0;

        public LengthRule(int min_length, int max_length)
        {
            _min = min_length;
            _max = max_length;
        }

        internal override ValidationResult Validate(object validate_value)
        {
            if (validate_value == null) return ValidationResult.Successful;

            if (validate_value is string)
            {
                var validate_string = (string)validate_value;

                if (!string.IsNullOrEmpty(validate_string))
                {
                    var l = validate_string.Length;
                    // Both bounds are inclusive and the minimum is checked first: with min 3 and
                    // max 5, "ab" fails MIN, "abc" through "abcde" pass, and "abcdef" fails MAX.
                    if (l < _min) return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = "The length must be greater than " + _min.ToString(), SecondaryErrorCode = "MIN", AdditionalData = _min.ToString() };
                    if (l > _max) return new ValidationResult(this) { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Exception, Message = "The length must be less than " + _max.ToString(), SecondaryErrorCode = "MAX", AdditionalData = _max.ToString() };
                }
            }

            return ValidationResult.Successful;
        }

        public int Max { get { return _max; } }
        public int Min { get { return _min; } }

        public override bool StopOnException
        {
            get { return true; }
        }

        public override string DefaultErrorCode
        {
            get { return "LENGTHRULE"; }
        }
    }
}
