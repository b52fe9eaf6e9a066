/*
 * Deserializes a JSON string into T with Newtonsoft.Json's JsonConvert.
 */
using Newtonsoft.Json;

namespace Dorlevel.Utils
{
    public static class JSonSerializer<T>
    {
        public static T DeSerialize(string pJson)
        {
            return JsonConvert.DeserializeObject<T>(pJson);
        }
    }
}
