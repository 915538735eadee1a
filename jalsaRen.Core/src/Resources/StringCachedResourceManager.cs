/*
 * Reads an embedded resource as text to its end with StreamReader, which detects a byte order mark
 * and otherwise decodes UTF-8; the base class then caches the string.
 */
namespace jalsaRen.Core.Resources
{
    using System.IO;
    using System.Reflection;

    using global::jalsaRen.Core.Resources.Base;

    public class StringCachedResourceManager : CachedResourceManagerBase<string>
    {
        public StringCachedResourceManager(Assembly assembly) : base(assembly)
        {
        }

        protected override string LoadResourceInExpectedFormat(Stream stream)
        {
            using (var streamReader = new StreamReader(stream))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}
