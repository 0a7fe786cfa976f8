/*
 * Configures a simple button field with three strings for its click, written as addClasses,
 * removeClasses and classSelector.
 */
using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class SimpleButtonConfiguration : FieldConfiguration
    {
        public SimpleButtonConfiguration()
        {
            // FieldType is assigned here in the constructor.
            this.FieldType = FieldType.SimpleButton;
        }
        [JsonProperty(PropertyName="addClasses")]public string OnClickAddClasses { get; set; }
        [JsonProperty(PropertyName="removeClasses")]public string OnClickRemoveClasses { get; set; }
        [JsonProperty(PropertyName="classSelector")]public string OnClickClassesSelector { get; set; }
    }
}
