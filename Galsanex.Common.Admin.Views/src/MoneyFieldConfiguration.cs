/*
 * Configures a money field that shows the currency symbol, $ to start with; negative amounts are
 * off unless AllowNegative is set.
 */
using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class MoneyFieldConfiguration : FieldConfiguration
    {
        /// <summary>
        /// Serialized from the private fields with Order 201 and 202.
        /// </summary>
        [JsonProperty(Order = 201)]private bool _showcurrency = true;
        public bool ShowCurrencySymbol { get{return _showcurrency;} set{_showcurrency = value;} }

        [JsonProperty(Order = 202)]private string _currencysymbol = "$";
        public string CurrencySymbol { get{return _currencysymbol;} set{_currencysymbol = value;} }

        [JsonProperty(Order = 301)]public bool AllowNegative { get; set; }

        /// <summary>
        /// Always reports MoneyField; assignments are ignored.
        /// </summary>
        public override FieldType FieldType { get=>Admin.Views.FieldType.MoneyField; set { } }

    }
}
