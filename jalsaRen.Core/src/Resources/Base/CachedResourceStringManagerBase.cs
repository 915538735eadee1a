// ReSharper disable CheckNamespace
namespace jalsaRen.Core.Resources.Base
    // ReSharper restore CheckNamespace
{
    using System;
    using System.Globalization;
    using System.Reflection;

    public abstract class CachedResourceStringManagerBase
    {
        private readonly Assembly assembly;
        private readonly string nameSpace;

        /// <summary>
        /// Uses the assembly's DefaultNamespace attribute value, or its simple name when there is
        /// none.
        /// </summary>
        public CachedResourceStringManagerBase(Assembly assembly) : this(assembly, StaticCachedResourceStringManager.GetAssemblyDefaultNamespace(assembly))
        {
        }

        public CachedResourceStringManagerBase(Assembly assembly, string nameSpace)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // Empty as well as null namespaces are rejected, because the namespace prefixes every
            // resource base name, as in "<namespace>.Resource".
            if (string.IsNullOrEmpty(nameSpace))
            {
                throw new ArgumentNullException(nameof(nameSpace));
            }

            this.assembly = assembly;
            this.nameSpace = nameSpace;
        }

        /// <summary>
        /// Looks up in ApplicationSettings.CurrentUICulture; results are cached per namespace, key
        /// and culture in StaticCachedResourceStringManager.
        /// </summary>
        public string GetResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(assembly, nameSpace, translateKey);
        }

        /// <summary>
        /// Same lookup for an explicit culture; a missing resource set falls back to English.
        /// </summary>
        public string GetResourceString(string translateKey, CultureInfo cultureInfo)
        {
            return StaticCachedResourceStringManager.GetResourceString(assembly, nameSpace, translateKey, cultureInfo);
        }
    }
}
