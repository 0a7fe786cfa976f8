/*
 * Configures a checkbox group field. Its choices come from a picklist type or from a property on
 * the data, read through text and value property names. It also sets selection count limits and
 * the number of columns.
 */
using System;
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class CheckboxGroupConfiguration : FieldConfiguration
    {
        /// <summary>
        /// Columns is 3 until something assigns it.
        /// </summary>
        private int _columns = 3;
        public Type PicklistName { get; set; }
        /// <summary>
        /// JsonIgnore keeps Items out of the serialized configuration.
        /// </summary>
        [JsonIgnore]public List<PickListItem> Items { get; set; }
        public int? MinSelect { get; set; }
        public int? MaxSelect { get; set; }
        public int? SelectN { get; set; }
        /// <summary>
        /// Order 201 to 204 writes these four in this sequence, after members with lower Order.
        /// </summary>
        [JsonProperty(Order = 201)]
        public int Columns { get {return _columns;} set { _columns = value; } }
        [JsonProperty(Order = 202)]
        public string GetItemsFromPropertyName { get; set; }
        [JsonProperty(Order = 203)]
        public string GetItemsTextPropertyName { get; set; }
        [JsonProperty(Order = 204)]
        public string GetItemsValuePropertyName { get; set; }

        public override FieldType FieldType { get=>Admin.Views.FieldType.CheckboxGroup; set { }}

    }
}
