/*
 * Finds the folder an assembly was loaded from by turning its CodeBase URI into a local file path
 * and taking that path's directory part.
 */
using System.IO;
using System.Reflection;

namespace jalsaRen.Core.Extensions
{
    public static class AssemblyExtensions
    {
        public static string GetAssemblyDirectory(this Assembly assembly)
        {
            return Path.GetDirectoryName(new System.Uri(assembly.CodeBase).LocalPath);
        }
    }
}
