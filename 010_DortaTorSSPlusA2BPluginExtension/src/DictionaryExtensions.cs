/*
 * Copies every entry of one dictionary into another and replaces whatever the destination held
 * before.
 */
using System.Collections.Generic;

namespace DortaTor.SSPlus.A2BPluginExtensions
{
    public static class DictionaryExtensions
    {
        public static void CopyTo<TKey, TValue>(this IDictionary<TKey, TValue> sourceDictionary,
                                                IDictionary<TKey, TValue> destinationDictionary)
        {
            // The destination is cleared before the null check, so a null or empty source leaves
            // the destination empty rather than untouched.
            destinationDictionary.Clear();
            if (sourceDictionary != null && sourceDictionary.Count > 0)
            {
                foreach (KeyValuePair<TKey, TValue> kvp in sourceDictionary)
                {
                    destinationDictionary.Add(new KeyValuePair<TKey, TValue>(kvp.Key, kvp.Value));
                }
            }
        }
    }
}
