/*
 * Thin static wrappers over Newtonsoft.Json's JsonConvert with default settings, for writing JSON
 * and reading it either untyped or typed.
 */
using Newtonsoft.Json;

namespace Rallatro.Serialization
{
    public static class Json
    {
        public static string ToJson(object data)
        {
            return JsonConvert.SerializeObject(data);
        }

        /// <summary>
        /// Without a target type, the result is a JSON.NET token such as a JObject, not a model
        /// class.
        /// </summary>
        public static object FromJson(string json)
        {
            return JsonConvert.DeserializeObject(json);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
