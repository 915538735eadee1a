using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SqlServerTypes
{
    /// <summary>
    /// Loads the native SQL Server spatial libraries that the report engine needs from the x86 or
    /// x64 folder beside the application; a library that is not there is skipped.
    /// </summary>
    internal static class Utilities
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string libname);

        public static void LoadNativeAssemblies(string rootApplicationPath)
        {
            var nativeBinaryPath = Path.Combine(rootApplicationPath, Environment.Is64BitProcess ? "SqlServerTypes\\x64\\" : "SqlServerTypes\\x86\\");
            LoadNativeAssembly(nativeBinaryPath, "msvcr120.dll");
            LoadNativeAssembly(nativeBinaryPath, "SqlServerSpatial140.dll");
        }

        private static void LoadNativeAssembly(string nativeBinaryPath, string assemblyName)
        {
            var path = Path.Combine(nativeBinaryPath, assemblyName);
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || !File.Exists(path))
            {
                return;
            }

            if (LoadLibrary(path) == IntPtr.Zero)
            {
                throw new Exception(string.Format("Error loading {0} (ErrorCode: {1})", assemblyName, Marshal.GetLastWin32Error()));
            }
        }
    }
}
