using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NavSmartLib.Shared.Extensions
{
    public static class JsonExtensions
    {
        public static T FromJson<T>(this string json, params JsonConverter[] converters)
        {
            return JsonConvert.DeserializeObject<T>(json, converters);
        }

        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>Whether the text parses as JSON; blank text does not.</summary>
        public static bool IsValidJson(this string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return false;
            try
            {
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
