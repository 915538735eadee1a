/*
 * Converts and interprets DateTime values against a default time zone taken from an item store's
 * global settings, falling back to the machine's local zone when no zone is configured, and parses
 * timestamps in one fixed format with an offset. Each method that takes a store goes through
 * GetDefaultTimeZone, which builds a new settings manager, so the setting is read again on every
 * call.
 */
using System;
using System.Globalization;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Helpers
{
    public static class DateTimeOffsetHelper
    {
        /// <summary>
        /// Quoted literals keep the separators fixed whatever the culture, and zzz requires a
        /// signed hours:minutes offset.
        /// </summary>
        internal const string RFC_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'sszzz";

        public static DateTime ConvertToDefaultTimeZone(DateTime dateTime, IItemStore itemStore)
        {
            // ConvertTimeFromUtc rejects a Local kind, so local values are moved to UTC first,
            // while Unspecified values are taken as already UTC.
            if (dateTime.Kind == DateTimeKind.Local)
            {
                dateTime = dateTime.ToUniversalTime();
            }

            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, GetDefaultTimeZone(itemStore));
        }

        public static DateTimeOffset InterpretAsDefaultTimeZoneDateTimeOffset(DateTime dateTime, IItemStore itemStore)
        {
            return InterpretAsDateTimeOffset(dateTime, GetDefaultTimeZone(itemStore));
        }

        public static DateTimeOffset InterpretAsDateTimeOffset(DateTime dateTime, TimeZoneInfo timeZoneInfo) 
        {
            if (timeZoneInfo == null)
            {
                throw new ArgumentNullException("timeZoneInfo");
            }
            // Clearing Kind makes GetUtcOffset read the ticks as wall-clock time in timeZoneInfo
            // rather than converting from UTC or local time first.
            if (dateTime.Kind != DateTimeKind.Unspecified)
            {
                dateTime = new DateTime(dateTime.Ticks, DateTimeKind.Unspecified);
            }

            // The ticks stay as they are, so the wall-clock reading is unchanged and only the
            // zone's offset for that moment is attached.
            return new DateTimeOffset(dateTime.Ticks, timeZoneInfo.GetUtcOffset(dateTime));
        }

        public static DateTimeOffset GetDefaultTimeZoneNow(IItemStore itemStore)
        {
            TimeZoneInfo timeZone = GetDefaultTimeZone(itemStore);
            return TimeZoneInfo.ConvertTime(DateTimeOffset.UtcNow, timeZone);
        }

        public static DateTimeOffset ParseRfcExact(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                throw new ArgumentNullException("str");
            }
            // A string that does not match the format exactly makes ParseExact throw.
            return DateTimeOffset.ParseExact(str, RFC_FORMAT, CultureInfo.InvariantCulture);
        }

        #region Private methods

        private static TimeZoneInfo GetDefaultTimeZone(IItemStore itemStore)
        {
            TimeZoneInfo timeZone;
            string defaultTimeZoneId = new GlobalSettingsManager(itemStore).DefaultTimeZone;
            // An empty setting means the local zone, while an id the system does not know makes
            // FindSystemTimeZoneById throw.
            if (!String.IsNullOrEmpty(defaultTimeZoneId))
            {
                timeZone = TimeZoneInfo.FindSystemTimeZoneById(defaultTimeZoneId);
            }
            else
            {
                timeZone = TimeZoneInfo.Local;
            }

            return timeZone;
        }

        #endregion
    }
}
