/*
 * Configures a numeric field: decimals and precision, negatives, CSS classes for positive and
 * negative values, and a minimum and maximum.
 */
using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class NumberFieldConfiguration : FieldConfiguration
    {
        [JsonProperty(Order = 201)]public bool AllowDecimals { get; set; }
        [JsonProperty(Order = 202)]public int DecimalPrecision { get; set; }
        [JsonProperty(Order = 301)]public bool AllowNegatives { get; set; }
        [JsonProperty(Order = 302)]public string PositiveCssClass { get; set; }
        [JsonProperty(Order = 303)]public string NegativeCssClass { get; set; }

        /// <summary>
        /// The maximum starts at int.MaxValue, 2147483647, held as a decimal; MinValue starts at 0.
        /// </summary>
        [JsonProperty(Order = 304)] private decimal _max = int.MaxValue;
        public decimal MaxValue { get { return _max; } set { _max = value; } }
        public decimal MinValue { get; set; }

        /// <summary>
        /// Always reports NumberField; assignments are ignored.
        /// </summary>
        public override FieldType FieldType { get=>Admin.Views.FieldType.NumberField; set { } }

    }
}
