/*
 * Thin wrappers over Newtonsoft.Json default settings that turn any value into JSON text and JSON
 * text back into a reference type.
 */
using Newtonsoft.Json;

namespace Galdalin.Engagement.BL.WebApi
{
    public static class JsonHelper
    {
        public static string Serialize<T>(T objToSerialize)
        {
            return JsonConvert.SerializeObject(objToSerialize);
        }

        public static T Deserialize<T>(string jsonToDeserialize) where T : class
        {
            return JsonConvert.DeserializeObject<T>(jsonToDeserialize);
        }
    }
}
