/*
 * Decides whether an update from one installed version to another crosses a release that needs a
 * full data sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core
{
    public static class VersionManager
    {
        /// <summary>
        /// Versions whose installation needs a full sync, compared on major.minor.build only.
        /// </summary>
        private static readonly List<Version> _synchronizeAllVersions = new List<Version>
        {
            new Version(5, 0, 1)
        };

        public static bool IsSynchronizeAllRequiredAfterUpdate(Version previousVersion, Version newVersion)
        {
            previousVersion = new Version(previousVersion.Major, previousVersion.Minor, previousVersion.Build);
            newVersion = new Version(newVersion.Major, newVersion.Minor, newVersion.Build);
            // Example: 5.0.0 to 5.0.1 gives true; 5.0.1 to 5.1.0 gives false, because 5.0.1 was
            // already installed.
            return _synchronizeAllVersions.Any(x => previousVersion < x && x <= newVersion);
        }
    }
}
