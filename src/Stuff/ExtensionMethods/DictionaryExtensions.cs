/*
 * AddRange copies entries from another dictionary into source, skipping keys that are already
 * present so existing values win. A null collection changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Stuff.ExtensionMethods
{
    public static class DictionaryExtensions
    {
        public static void AddRange<T, S>(this Dictionary<T, S> source, Dictionary<T, S> collection)
        {
            if (collection == null) return;

            foreach (var item in collection)
            {
                if (!source.ContainsKey(item.Key))
                {
                    source.Add(item.Key, item.Value);
                }
            }
        }
    }
}
