/*
 * Formats DateTimeOffset values as text and trims them to whole seconds.
 */
using System;

namespace jalsaRen.Core.Extensions
{
    public static class DateTimeOffsetExtensions
    {
        public static string ToSqlDateTimeOffsetString(this DateTimeOffset dateTimeOffset)
        {
            // The invariant culture keeps digits and separators fixed; seven fraction digits and a
            // "+hh:mm" style offset are written.
            return dateTimeOffset.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string ToRfcString(this DateTimeOffset dateTimeOffset)
        {
            // No culture is passed, so the current culture applies; the quoted separators stay
            // literal instead of becoming the culture's own, and the text carries no fraction of a
            // second.
            return dateTimeOffset.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz");
        }

        public static DateTimeOffset StripMilliseconds(this DateTimeOffset value)
        {
            // Rebuilding from parts drops the whole sub-second fraction, not just milliseconds,
            // and keeps the original offset.
            return new DateTimeOffset(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Offset);
        }
    }
}
