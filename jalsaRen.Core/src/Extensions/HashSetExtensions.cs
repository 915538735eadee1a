using System;
using System.Collections.Generic;
using System.Reflection;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="HashSet{T}"/>.
    /// </summary>
    public static class HashSetExtensions
    {
        /// <summary>
        /// Initializes a hash set with expected number of capacity.
        /// </summary>
        /// <typeparam name="T">The type of elements in the hash set.</typeparam>
        /// <param name="hashSet">The hash set to be initialized.</param>
        /// <param name="capacity">The expected number of elements to be added to hash set.</param>
        /// <returns>Initialized hash set with capacity.</returns>
        public static HashSet<T> WithCapacity<T>(this HashSet<T> hashSet, int capacity)
        {
            if (hashSet == null)
            {
                throw new ArgumentNullException("hashSet");
            }

            // Calls the private Initialize method of HashSet to allocate buckets in advance. This
            // depends on framework internals, so if the method is missing the set is returned
            // unchanged with only a warning.
            var initializeMethod = hashSet.GetType().GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic);
            if (initializeMethod == null)
            {
                Logger.LogWarning("Unable to initialize HashSet with capacity, because method Initialize was not found");
                return hashSet;
            }

            // Initialize should only be called on an empty set, because it replaces the internal
            // storage.
            initializeMethod.Invoke(hashSet, new object[] { capacity });

            return hashSet;
        }
    }
}
