/*
 * Carries the version of a SQL Server instance that is not supported and turns it into a release
 * name for display.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    public class UnsupportedSqlServerException : Exception
    {
        public Version Version { get; private set; }

        public string FriendlyVersionName
        {
            get
            {
                // Major versions 8, 9 and 10 map to "2000", "2005" and "2008". For major 10, a
                // MajorRevision of 50 or more gives "2008 R2". Any other major version falls back
                // to the full version string.
                switch (Version.Major)
                {
                    case 8:
                        return "2000";
                    case 9:
                        return "2005";
                    case 10:
                        if (Version.MajorRevision < 50)
                            return "2008";
                        else
                            return "2008 R2";
                    default:
                        return Version.ToString();
                }
            }
        }

        public UnsupportedSqlServerException(Version version)
        {
            Version = version;
        }
    }
}
