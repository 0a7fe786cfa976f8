/*
 * Property attribute carrying the labels shown for a boolean field's true, false and null values.
 * The constructor takes several alias parameters for each label and resolves them into True, False
 * and Null.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false)]
    public class BoolDisplayAttribute : FieldConfigurationAttribute
    {
        public BoolDisplayAttribute(string True = "Yes", string False = "No", string Null = "unknown",
            string trueString = null, string falseString = null, string nullString = null, string trueValue = null, string falseValue = null, string nullValue = null,
            string true_value = null, string false_value = null, string none_value = null, string trueDisplay = null, string falseDisplay = null, string nullDisplay = null,
            string trueFalseAndNull = null)
        {
            // The first non-null alias wins, in parameter order, and the positional default is
            // used only when every alias is null; e.g. trueValue "On" with trueString null gives
            // True "On".
            this.True = trueString ?? trueValue ?? true_value ?? trueDisplay ?? True;
            this.False = falseString ?? falseValue ?? false_value ?? falseDisplay ?? False;
            // trueFalseAndNull feeds only the Null label, and only when the other null aliases are
            // all null.
            this.Null = nullString ?? nullValue ?? none_value ?? nullDisplay ?? trueFalseAndNull ?? Null;
        }

        public string True { get; set; }
        public string False { get; set; }
        public string Null { get; set; }
    }
}
