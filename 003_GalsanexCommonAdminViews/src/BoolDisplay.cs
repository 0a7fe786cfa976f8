using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Allowed only on properties, and only once per property.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false)]
    public class BoolDisplayAttribute : FieldConfigurationAttribute
    {
        /// <summary>
        /// The three strings are the display texts for true, false and null values.
        /// </summary>
        public BoolDisplayAttribute(string True = "Yes", string False = "No", string Null = "unknown")
        {
            this.True = True;
            this.False = False;
            this.Null = Null;
        }

        public string True { get; set; }
        public string False { get; set; }
        public string Null { get; set; }
    }
}
