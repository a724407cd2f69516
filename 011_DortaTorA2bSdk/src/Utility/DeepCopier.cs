/*
 * Deep-copies an object by serializing it to JSON and deserializing a fresh instance; null yields
 * default.
 */
using Newtonsoft.Json;

namespace DortaTor.A2bSdk.Utility
{
    public static class DeepCopier
    {
        public static T Duplicate<T>(this T source)
        {
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }


            // Replace rebuilds collections instead of appending to constructor-created defaults.
            var deserializeSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), deserializeSettings);


        }
    }
}
