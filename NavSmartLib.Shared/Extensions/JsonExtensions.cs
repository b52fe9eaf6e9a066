/*
 * Thin wrappers over Newtonsoft.Json. They deserialize with optional converters, serialize with
 * the default or given settings, and check whether text parses as JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace NavSmartLib.Shared.Extensions
{
    public static class JsonExtensions
    {
        public static T FromJson<T>(this string json, params JsonConverter[] converters)
        {
            // With no converters given, the default settings apply.
            return JsonConvert.DeserializeObject<T>(json, converters);
        }

        /// <summary>As the web API writes its answers: camel-case names.</summary>
        public static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public static string ToJson(this object value)
        {
            // With default settings, property names are written as declared, unlike the camel-case
            // settings above.
            return JsonConvert.SerializeObject(value);
        }

        public static string ToJson(this object value, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        /// <summary>Whether the text parses as JSON; blank text does not.</summary>
        public static bool IsValidJson(this string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return false;
            try
            {
                // Any JSON value counts, so a bare number such as 42 or a quoted string is valid.
                JToken.Parse(json);
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }
    }
}
