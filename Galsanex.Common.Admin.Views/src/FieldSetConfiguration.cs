/*
 * Configures a fieldset container that can be collapsible and start collapsed, with a layout that
 * starts as Form.
 */
using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class FieldSetConfiguration : ContainerConfiguration
    {
        [JsonProperty(PropertyName="collapsible")]public bool Collapsible { get; set; }
        [JsonProperty(PropertyName="collapsed")]public bool Collapsed { get; set; }

        /// <summary>
        /// Serialized under layout from this private field.
        /// </summary>
        [JsonProperty(PropertyName = "layout")] private FieldSetLayout _layout = FieldSetLayout.Form;
        public FieldSetLayout Layout { get { return _layout; } set { _layout = value; } }

        /// <summary>
        /// Always reports Fieldset; assignments are ignored.
        /// </summary>
        public override ContainerType ContainerType { get=>Admin.Views.ContainerType.Fieldset; set { } }
    }
}
