using System;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for Version class.
    /// </summary>
    public static class VersionExtensions
    {
        /// <summary>
        /// Checks Version for equality. Considers only Major, Minor and Build.
        /// </summary>
        /// <param name="versionA">Version A.</param>
        /// <param name="versionB">Version B.</param>
        /// <returns>True if Versions are equal.</returns>
        public static bool EqualsBuild(this Version versionA, Version versionB)
        {
            // Revision is ignored. If either version has no Build it shows as -1, so 1.2 equals
            // 1.2.x only when x is missing too.
            if (versionA.Major != versionB.Major)
            {
                return false;
            }

            if (versionA.Minor != versionB.Minor)
            {
                return false;
            }

            if (versionA.Build != versionB.Build)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the database version supports OAuth
        /// </summary>
        /// <param name="version">The database version.</param>
        /// <returns>True if it does; otherwise False.</returns>
        public static bool SupportsOAuth(this Version version)
        {
            // Version.CompareTo treats a missing component as lower, so 6.1 passes and 6.0.9
            // fails. A null version throws.
            return version.CompareTo(new Version(6, 1)) >= 0;
        }

        /// <summary>
        /// Checks whether the database version is equal or newer to version 7.1.
        /// </summary>
        /// <param name="version">The database version.</param>
        /// <returns>True if it does; otherwise False.</returns>
        public static bool Is71OrLater(this Version version)
        {
            return version.CompareTo(new Version(7, 1)) >= 0;
        }
    }
}
