// ReSharper disable once CheckNamespace
namespace jalsaRen.Core.Resources
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Resources;

    using global::jalsaRen.Core.Attributes;
    using global::jalsaRen.Core.Extensions;

    /// <summary>
    ///     Fork of
    ///     http://stackoverflow.com/questions/1584992/c-sharp-read-resx-from-embedded-resource-instead-of-resw-files
    ///     Purpose of this is to influence single assembly only even main domain has multiple instances of this assembly. <br />
    ///     This class provides cache for resource <see cref="string" /> which are readed during runtime.
    /// </summary>
    public static class StaticCachedResourceStringManager
    {
        /// <summary>
        /// Evaluated once per load of this type; inside Visual Studio every lookup returns the key
        /// itself.
        /// </summary>
        private static readonly bool _isDesignMode = Utility.IsInsideVisualStudio();

        /// <summary>
        /// Culture used for the second try when a lookup throws MissingManifestResourceException.
        /// </summary>
        private static readonly CultureInfo _fallbackCultureInfo = new CultureInfo("en");

        /// <summary>
        ///     Use the <see cref="string" /> as a key and <see cref="string" /> of GetResourceString method respectively
        /// </summary>
        private static readonly Dictionary<string, string> _resourceStringCache = new Dictionary<string, string>();

        /// <summary>
        /// Maps each assembly to its resource namespace so the attribute lookup runs only once per
        /// assembly.
        /// </summary>
        private static readonly Dictionary<Assembly, string> _assemblyDefaultNamespaceCache = new Dictionary<Assembly, string>();

        /// <summary>
        ///     Get assembly default name space
        /// </summary>
        /// <param name="assembly">Assembly</param>
        /// <returns>Default name space</returns>
        public static string GetAssemblyDefaultNamespace(Assembly assembly)
        {
            string nameSpace;
            // The first check runs without the lock; the lock and the second check below keep two
            // threads from both calling Add, which would throw on a duplicate key.
            if (_assemblyDefaultNamespaceCache.TryGetValue(assembly, out nameSpace))
            {
                return nameSpace;
            }

            lock (_assemblyDefaultNamespaceCache)
            {
                if (_assemblyDefaultNamespaceCache.TryGetValue(assembly, out nameSpace))
                {
                    return nameSpace;
                }

                // Without a DefaultNamespace attribute the assembly's simple name is used instead,
                // e.g. "jalsaRen.Core".
                var defaultNamespaces = assembly.GetCustomAttributes(typeof(DefaultNamespace), false);
                if (defaultNamespaces.IsEmpty())
                {
                    nameSpace = assembly.GetName().Name;
                }
                else
                {
                    nameSpace = (defaultNamespaces[0] as DefaultNamespace).Namespace;
                }

                _assemblyDefaultNamespaceCache.Add(assembly, nameSpace);

                return nameSpace;
            }
        }

        /// <summary>
        ///     Gets string resource from shared resource assembly
        /// </summary>
        /// <param name="translateKey">Requested key</param>
        /// <returns>Resource string</returns>
        public static string GetSharedResourceString(string translateKey)
        {
            return CachedResourceManager.Instance.GetResourceString(translateKey);
        }

        /// <summary>
        ///     Gets string resource from shared resource assembly
        /// </summary>
        /// <param name="translateKey">Requested key</param>
        /// <param name="culture"> </param>
        /// <returns>Resource string</returns>
        public static string GetSharedResourceString(string translateKey, CultureInfo culture)
        {
            return CachedResourceManager.Instance.GetResourceString(translateKey, culture);
        }

        /// <summary>
        ///     Gets string resource from specific assembly
        /// </summary>
        /// <param name="assembly">Assembly with resource</param>
        /// <param name="translateKey">Requested key</param>
        /// <returns>Resource string</returns>
        public static string GetResourceString(Assembly assembly, string translateKey)
        {
            return GetResourceString(assembly, GetAssemblyDefaultNamespace(assembly), translateKey);
        }

        /// <summary>
        ///     Gets string resource from specific assembly
        /// </summary>
        /// <param name="assembly">Assembly with resource</param>
        /// <param name="translateKey">Requested key</param>
        /// <param name="cultureInfo"> </param>
        /// <returns>Resource string</returns>
        public static string GetResourceString(Assembly assembly, string translateKey, CultureInfo cultureInfo)
        {
            return GetResourceString(assembly, GetAssemblyDefaultNamespace(assembly), translateKey, cultureInfo);
        }

        /// <summary>
        ///     Gets string resource from specific assembly and name space
        /// </summary>
        /// <param name="assembly">Assembly with resource</param>
        /// <param name="nameSpace">Name space</param>
        /// <param name="translateKey">Requested key</param>
        /// <returns>Resource string</returns>
        public static string GetResourceString(Assembly assembly, string nameSpace, string translateKey)
        {
            return GetResourceString(assembly, nameSpace, translateKey, ApplicationSettings.CurrentUICulture);
        }

        /// <summary>
        ///     Gets string resource from specific assembly and name space
        /// </summary>
        /// <param name="assembly">Assembly with resource</param>
        /// <param name="nameSpace">Name space</param>
        /// <param name="translateKey">Requested key</param>
        /// <param name="cultureInfo"> </param>
        /// <returns>Resource string</returns>
        public static string GetResourceString(Assembly assembly, string nameSpace, string translateKey, CultureInfo cultureInfo)
        {
            // In design mode the key itself is returned, so designers show keys rather than
            // loading resources.
            if (_isDesignMode)
            {
                return translateKey;
            }

            // A null or empty key is returned unchanged and is never cached.
            if (string.IsNullOrEmpty(translateKey))
            {
                return translateKey;
            }

            // The key joins the namespace, the translate key and the two-letter culture, e.g.
            // "jalsaRen.Core.Save.en", so each language gets its own cache entry.
            var dictionaryKey = CreateDictionaryKey(nameSpace, translateKey, cultureInfo);
            string resourceString;
            lock (_resourceStringCache)
            {
                // Read under the lock, as another thread may be adding an entry.
                if (_resourceStringCache.TryGetValue(dictionaryKey, out resourceString))
                {
                    return resourceString;
                }

                resourceString = LoadResourceString(assembly, nameSpace, translateKey, cultureInfo);
                // A null result is cached as well, so a key missing from the resources is looked
                // up only once.
                _resourceStringCache.Add(dictionaryKey, resourceString);
            }

            return resourceString;
        }

        /// <summary>
        ///     Cache all availible resource strings for given namespace. <br />
        ///     For best performance, call this method once at App starup.
        /// </summary>
        /// <param name="assembly">Assembly</param>
        /// <param name="nameSpace">Namespace with resource</param>
        public static void CacheResourceStrings(Assembly assembly, string nameSpace)
        {
            // Preloads the cache for the current UI culture only; a call with another culture
            // still goes through LoadResourceString on first use.
            var rootNamespace = GetRootResourceBaseName(nameSpace);

            // Use complete lock because it could be easily that one thread will enumerate and load resource and at the same thread is called 
            // getter for some resource which is not currently loaded and require to load itself. I think it's impossible that it will be locked 
            // like this for a significant time. It's also hope that lock will saved some time by not calling TryGetValue multiple times.
            lock (_resourceStringCache)
            {
                foreach (var resourceName in GetResourceNames(assembly, rootNamespace))
                {
                    // Running this under the lock works because Monitor locks are reentrant on the
                    // same thread.
                    GetResourceString(assembly, nameSpace, resourceName);
                }
            }
        }

        private static string LoadResourceString(Assembly assembly, string nameSpace, string translateKey, CultureInfo cultureInfo)
        {
            // A new ResourceManager is built on every cache miss; the result is cached by the
            // caller.
            var manager = new ResourceManager(GetRootResourceBaseName(nameSpace), assembly);

            try
            {
                // Default get resource source automatically fallback to neutral language if the expected translation isn't available 
                return manager.GetString(translateKey, cultureInfo);
            }
            catch (MissingManifestResourceException ex)
            {
                var error = $"Unable to find '{translateKey}' resource string in '{assembly.CodeBase}' assembly";

                // This handles broken setup where the fallback culture is invalid and the 'resx' only provide default Resources.resx file
                // What's funny is that the default 'resx' file isn't considra being 'neutral', this workaround return default Resources.resx 
                // for English language
                if (cultureInfo == _fallbackCultureInfo)
                {
                    throw new InvalidOperationException(error, ex);
                }

                Logger.LogWarning(error);
                // Retries with the fallback culture; the result is stored under the originally
                // requested culture's key.
                return LoadResourceString(assembly, nameSpace, translateKey, _fallbackCultureInfo);
            }
        }

        private static IEnumerable<string> GetResourceNames(Assembly assembly, string rootResourceNameSpace)
        {
            // Enumerates every key in the resource set so CacheResourceStrings can preload them.
            var resourceManager = new ResourceManager(rootResourceNameSpace, assembly);

            // Do not omit tryParent paremeter !, because base resource name is same for all languages. 
            // https://msdn.microsoft.com/en-us/library/a8te1tf0(v=vs.110).aspx
            var resourceSet = resourceManager.GetResourceSet(ApplicationSettings.CurrentUICulture, true, true);
            var enumerator = resourceSet.GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return (string)enumerator.Key;
            }
        }

        /// <summary>
        /// Resources are expected under "&lt;namespace&gt;.Resource", e.g.
        /// "jalsaRen.Core.Resource".
        /// </summary>
        private static string GetRootResourceBaseName(string nameSpace)
        {
            // NOTE: it performs better to calling it with constant
            return $"{nameSpace}.Resource";
        }

        private static string CreateDictionaryKey(string nameSpace, string translate, CultureInfo cultureInfo)
        {
            // The culture part comes from ApplicationSettings, so cultures it maps to the same
            // two-letter string share one cache entry.
            return $"{nameSpace}.{translate}.{ApplicationSettings.GetSupportedTwoLetterCultureString(cultureInfo)}";
        }
    }
}
