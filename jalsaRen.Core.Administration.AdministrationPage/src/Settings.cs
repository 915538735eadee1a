using System;
using System.Diagnostics;
using System.IO;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    public static class Settings
    {
       

        #region properties
        public static string AdministrationAppPath
        {
            get
            {
                return _moduleDirectory;
            }
        }

        public static string DatabaseConnectionString
        {
            get
            {
                return ApplicationSettings.DatabaseConnectionString;
            }
        }

        /// <summary>
        /// Gibt an, ob es sich um eine eigenständige Installation handelt.
        /// Wird vom jalsaRen installiert ist dies <code>false</code>.
        /// </summary>
        public static bool IsStandaloneVersion
        {
            get
            {
                // Without a known install path, the module counts as a standalone installation.
                if (string.IsNullOrEmpty(ApplicationSettings.InstallPath))
                {
                    return true;
                }

                // The install path may end with a separator, which the module directory never has.
                // Trimming it lets "C:\App\" match "C:\App".
                string jalsarenDir = ApplicationSettings.InstallPath.TrimEnd(Path.DirectorySeparatorChar);
                // The comparison ignores case, as Windows paths do.
                return false == _moduleDirectory.Equals(jalsarenDir, StringComparison.InvariantCultureIgnoreCase);
            } 
        }

        #endregion

        #region constants

        public static readonly Guid SYSTEM_GROUP_GUID = new Guid("ae01d3bc-fa32-4334-8000-a2257e108cd1");

        #endregion

        #region fields

        /// <summary>
        /// Resolved once when the type is first used, from the folder of the program (the entry
        /// assembly; under Mono the process itself is mono). It has
        /// no trailing separator.
        /// </summary>
        private static readonly string _moduleDirectory = Path.GetDirectoryName((System.Reflection.Assembly.GetEntryAssembly() ?? typeof(Settings).Assembly).Location);

        #endregion
    }
}
