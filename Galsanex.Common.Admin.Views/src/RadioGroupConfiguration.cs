/*
 * Configures a radio group field whose choices come from a fixed Items list, or from a property on
 * the data read through value and text property names. The constructor and With methods set one
 * value each, and the With methods return the same instance, so a group can be built in one
 * expression.
 */
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class RadioGroupConfiguration : FieldConfiguration
    {
        public RadioGroupConfiguration() { }
        public RadioGroupConfiguration(string PropertyName) { this.PropertyName = PropertyName; }
        public RadioGroupConfiguration WithGetItemsFromPropertyName(string PropertyName) { this.GetItemsFromPropertyName = PropertyName; return this; }
        public RadioGroupConfiguration WithVertical(bool Vertical) { this.Vertical = Vertical; return this; }
        /// <summary>
        /// new hides the base WithLabel so the chain keeps the RadioGroupConfiguration type; it
        /// calls the base and then returns this.
        /// </summary>
        public new RadioGroupConfiguration WithLabel(LabelConfiguration label) { base.WithLabel(label); return this; }
        /// <summary>
        /// Columns is 3 until something assigns it.
        /// </summary>
        private int _columns = 3;
        [JsonProperty(Order = 201)]public int Columns { get{return _columns;} set{_columns = value;} }
        /// <summary>
        /// Shares Order 201 with Columns, so Order does not decide which of the two is written
        /// first.
        /// </summary>
        [JsonProperty(Order = 201)]public bool Vertical { get; set; }
        [JsonProperty(Order = 202)]public string NoneTitle { get; set; }
        /// <summary>
        /// Serialized under items, unlike CheckboxGroupConfiguration, which leaves its Items out.
        /// </summary>
        [JsonProperty(Order = 203, PropertyName="items")]public List<PickListItem> Items { get; set; }

        [JsonProperty(Order = 204)]public string GetItemsFromPropertyName { get; set; }

        [JsonProperty(Order = 205)]public string GetItemsValuePropertyName { get; set; }
        [JsonProperty(Order = 206)]public string GetItemsTextPropertyName { get; set; }

        [JsonProperty(Order = 207)]public bool ShowClearButton { get; set; }

        /// <summary>
        /// Written under the data key.
        /// </summary>
        [JsonProperty(Order = 208, PropertyName="data")]public Lib.ParameterDictionary Data { get; set; }

        public override FieldType FieldType { get=>Admin.Views.FieldType.RadioGroup; set { } }

    }

}
