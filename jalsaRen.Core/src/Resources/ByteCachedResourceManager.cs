/*
 * Reads an embedded resource into a byte array of the stream's full length; streams over
 * int.MaxValue bytes make Convert.ToInt32 throw OverflowException. Every caller of LoadResource
 * for a name gets the same cached array.
 */
namespace jalsaRen.Core.Resources
{
    using System;
    using System.IO;
    using System.Reflection;

    using global::jalsaRen.Core.Resources.Base;

    public class ByteCachedResourceManager : CachedResourceManagerBase<byte[]>
    {
        public ByteCachedResourceManager(Assembly assembly) : base(assembly)
        {
        }

        protected override byte[] LoadResourceInExpectedFormat(Stream stream)
        {
            using (var reader = new BinaryReader(stream))
            {
                return reader.ReadBytes(Convert.ToInt32(stream.Length));
            }
        }
    }
}
