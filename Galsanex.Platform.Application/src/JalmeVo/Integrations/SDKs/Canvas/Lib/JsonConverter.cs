/*
 * Converts between .NET objects and Canvas JSON with one fixed set of settings, used both for
 * request bodies and for answers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Converter
{
    /// <summary>Reads and writes Canvas JSON, whose names are snake_case (user_id, grading_periods).</summary>
    public class JsonConverter
    {
        /// <summary>
        /// Shared by every instance. Snake_case naming applies both ways (UserId and user_id), and
        /// null members are left out when writing.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings()
        {
            ContractResolver = new DefaultContractResolver() { NamingStrategy = new SnakeCaseNamingStrategy() },
            NullValueHandling = NullValueHandling.Ignore
        };

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }
    }
}
