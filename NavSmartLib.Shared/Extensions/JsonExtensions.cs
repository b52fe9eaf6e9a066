using Newtonsoft.Json;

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
    }
}
