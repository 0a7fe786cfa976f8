/*
 * Pairs a property name with a reaction result dictionary, serialized under propertyName and
 * result; the only constructor sets both.
 */
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class LocalResultConfiguration
    {
        [JsonProperty(PropertyName="propertyName")]public string PropertyName { get; set; }
        [JsonProperty(PropertyName="result")] public Admin.Views.ReactionResultDictionary Result { get; set; }

        public LocalResultConfiguration(string PropertyName, Admin.Views.ReactionResultDictionary Result)
        {
            this.PropertyName = PropertyName;
            this.Result = Result;
        }
    }
}
