/*
 * Reads embedded resources of one assembly by manifest name and keeps each converted result in a
 * dictionary, so each resource is read from the assembly once. Derived classes supply
 * LoadResourceInExpectedFormat to turn the stream into T, such as bytes or text. Example:
 * namespace "jalsaRen.Core.Images" and name "logo.png" give "jalsaRen.Core.Images.logo.png", which
 * is both the manifest name and the cache key.
 */
namespace jalsaRen.Core.Resources.Base
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    public abstract class CachedResourceManagerBase<T>
    {
        protected abstract T LoadResourceInExpectedFormat(Stream stream);

        protected readonly Dictionary<string, T> resourcesCache = new Dictionary<string, T>();

        public CachedResourceManagerBase(Assembly assembly)
        {
            Assembly = assembly;
        }

        public Assembly Assembly { get; private set; }

        public T LoadResource(string resourceNamespace, string resourceName)
        {
            var dictionaryKey = resourceNamespace + "." + resourceName;
            T resource;
            // The read shares the loading lock, so it never meets an Add and two threads never
            // both Add the same key.
            lock (resourcesCache)
            {
                if (resourcesCache.TryGetValue(dictionaryKey, out resource))
                {
                    return resource;
                }

                // A missing resource throws from LoadResourceAsStream before Add, so failures are
                // not cached and are retried next time; the stream is disposed once converted.
                using (var stream = LoadResourceAsStream(dictionaryKey))
                {
                    resource = LoadResourceInExpectedFormat(stream);
                }

                resourcesCache.Add(dictionaryKey, resource);
            }
            return resource;
        }

        public Stream LoadResourceAsStream(string name)
        {
            var stream = Assembly.GetManifestResourceStream(name);
            if (stream == null)
            {
                throw new ArgumentException($"Unable to find resource with the name '{name}' inside the assembly '{Assembly.FullName}'.", nameof(name));
            }

            return stream;
        }
    }
}
