using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class RadioGroupConfiguration : FieldConfiguration
    {
        private int _columns = 3;
        /// <summary>
        /// Columns and Vertical both use order 201, so their relative order in the JSON is not
        /// fixed by it.
        /// </summary>
        [JsonProperty(Order = 201)]public int Columns { get{return _columns;} set{_columns = value;} }
        [JsonProperty(Order = 201)]public bool Vertical { get; set; }
        /// <summary>
        /// NoneTitle labels the choice that means no value.
        /// </summary>
        [JsonProperty(Order = 202)]public string NoneTitle { get; set; }
        /// <summary>
        /// Items go out as items; the client can instead read them from GetItemsFromPropertyName.
        /// </summary>
        [JsonProperty(Order = 203, PropertyName="items")]public List<PickListItem> Items { get; set; }

        [JsonProperty(Order = 204)]public string GetItemsFromPropertyName { get; set; }

        [JsonProperty(Order = 205)]public string GetItemsValuePropertyName { get; set; }
        [JsonProperty(Order = 206)]public string GetItemsTextPropertyName { get; set; }

        [JsonProperty(Order = 207)]public bool ShowClearButton { get; set; }

        [JsonProperty(Order = 208, PropertyName="data")]public Lib.ParameterDictionary Data { get; set; }

        public override FieldType FieldType { get=>Admin.Views.FieldType.RadioGroup; set { } }

    }

}
