using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IDictionary{TKey, TValue}"/>.
    /// </summary>
    public static class IDictionaryExtensions
    {
        /// <summary>
        /// Removes the elements which accord the predicate from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys in dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the values in dictionary.</typeparam>
        /// <param name="dictionary">The dictionary to remove.</param>
        /// <param name="predicate">The condition.</param>
        public static void RemoveAll<TKey, TValue>(
            this IDictionary<TKey, TValue> dictionary, 
            Func<KeyValuePair<TKey, TValue>, bool> predicate)
        {
            // Keys are copied to an array first, because removing entries while enumerating the
            // dictionary would throw.
            var keys = dictionary.Where(predicate).Select(x => x.Key).ToArray();

            if (keys.IsEmpty())
            {
                return;
            }

            foreach (var key in keys)
            {
                dictionary.Remove(key);
            }
        }

        /// <summary>
        /// Adds the specified range of elements to the dictionary.
        /// </summary>
        /// <typeparam name="TElement">The type of the elements in range.</typeparam>
        /// <typeparam name="TKey">The type of the keys in dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the values in dictionary.</typeparam>
        /// <param name="source">Source dictionary.</param>
        /// <param name="range">The range.</param>
        /// <param name="keySelector">The key selector.</param>
        /// <param name="valueSelector">The value selector.</param>
        public static void AddRange<TElement, TKey, TValue>(
            this IDictionary<TKey, TValue> source, 
            IEnumerable<TElement> range, 
            Func<TElement, TKey> keySelector, 
            Func<TElement, TValue> valueSelector)
        {
            foreach (var item in range)
            {
                // Add throws on a duplicate key, leaving the elements added before it in place.
                source.Add(keySelector.Invoke(item), valueSelector.Invoke(item));
            }
        }
    }
}
