using Newtonsoft.Json;

namespace Atlas.Rec.Utils.Utils
{
    public static class JsonUtils
    {
        /// <summary>Reads a JSON text into T.</summary>
        public static T FromJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
