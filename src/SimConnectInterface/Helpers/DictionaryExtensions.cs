/*
 * Adds locked lookups and removals for Dictionary, plus null-returning or bool-returning wrappers
 * for ConcurrentDictionary. Each Dictionary method is marked Synchronized, which for a static
 * method serializes calls on the type. Each also locks on the dictionary itself, so other code
 * locking the same instance is held off too.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    internal static partial class DictionaryExtensions
    {
        static DictionaryExtensions()
        {
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void RemoveWhere<TKey, TValue>(this Dictionary<TKey, TValue> hashtable, Predicate<TKey, TValue> p)
        {
            lock (hashtable)
            {
                // The matches are copied into an array before any removal, because removing from a
                // Dictionary while enumerating it makes the enumerator throw.
                var ez = hashtable.Where(value => p.Invoke(value)).ToArray();

                foreach (var item in ez)
                {
                    hashtable.Remove(item.Key);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> hashtable, TKey key)
            where TValue : class
        {
            lock (hashtable)
            {
                TValue value;
                // A missing key yields null rather than an exception.
                if (!hashtable.TryGetValue(key, out value)) return null;
                return value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> hashtable, TKey key, TValue value)
            where TValue : class
        {
            lock (hashtable)
            {
                TValue newValue;
                // An existing entry wins: the passed value is returned only when it was just
                // added.
                if (hashtable.TryGetValue(key, out newValue)) return newValue;
                hashtable.Add(key, value);
                return value;
            }
        }
        public static bool Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dict, TKey key)
        {
            // Returns false when the key is absent; the removed value is discarded.
            return dict.TryRemove(key, out var value);
        }

        public static bool Add<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            // On a duplicate key this returns false and leaves the stored value unchanged.
            return dict.TryAdd(key, value);
        }

        public static TEntry TryGetValue<TKey, TEntry>(this ConcurrentDictionary<TKey, TEntry> dict, TKey key) where TEntry : class
        {
            dict.TryGetValue(key, out var value);
            return value;
        }
    }

    /// <summary>
    /// Tests one entry of a dictionary, key and value together.
    /// </summary>
    internal delegate bool Predicate<TKey, TValue>(KeyValuePair<TKey, TValue> entry);
}
