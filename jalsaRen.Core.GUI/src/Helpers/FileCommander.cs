using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Opens files in the applications that the system associates with them.
    /// </summary>
    public static class FileCommander
    {
        /// <summary>
        /// Opens <paramref name="path"/> in its default application. With <paramref name="onlyIfHasDefaultApplication"/>
        /// a file whose extension has no associated application is left alone.
        /// </summary>
        public static void OpenFile(string path, bool onlyIfHasDefaultApplication)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(nameof(path));

            if (onlyIfHasDefaultApplication && !HasDefaultApplication(path))
                return;

            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        private static bool HasDefaultApplication(string path)
        {
            string extension = Path.GetExtension(path);
            if (string.IsNullOrEmpty(extension))
                return false;

            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension))
            {
                return !string.IsNullOrEmpty(key?.GetValue(string.Empty) as string);
            }
        }
    }
}
