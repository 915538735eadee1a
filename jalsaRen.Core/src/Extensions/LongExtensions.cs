/*
 * Converts Unix time in seconds to a DateTime.
 */
using System;

namespace jalsaRen.Core.Extensions
{
    public static class LongExtensions
    {
        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime ConvertUnixTimeToDateTime(this long unixTime)
        {
            // The result has UTC kind; negative values give moments before 1970.
            return _epoch.AddSeconds(unixTime);
        }
    }
}
