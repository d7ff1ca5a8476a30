/*
 * Adds a string extension that turns JSON text into a typed object using Newtonsoft.Json default
 * settings.
 */
using Newtonsoft.Json;

namespace Rallatro.Serialization.Extensions
{
    public static class SerializationExtensions
    {
        public static TResult Deserialize<TResult>(this string json)
        {
            return JsonConvert.DeserializeObject<TResult>(json);
        }
    }
}
