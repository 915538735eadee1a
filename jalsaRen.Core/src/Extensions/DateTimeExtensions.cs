/*
 * Small DateTime helpers for comparing in UTC, formatting for display and SQL text, trimming
 * seconds, finding week numbers and work-week bounds, and rounding to an interval. Each method
 * stands alone and returns a new value, and those that rebuild a DateTime carry the input's Kind
 * across.
 */
using System;
using System.Globalization;
using System.Diagnostics.Contracts;

namespace jalsaRen.Core.Extensions
{
    public static class DateTimeExtensions
    {
        public static int CompareToInUTC(this DateTime thisDateTime, DateTime value)
        {
            // ToUniversalTime treats Unspecified values as local time, so both sides are shifted
            // the same way before comparing.
            thisDateTime = thisDateTime.ToUniversalTime();
            value = value.ToUniversalTime();
            return thisDateTime.CompareTo(value);
        }

        public static string ToDayAndMonthString(this DateTime dt)
        {
            // The culture's month-day pattern is shortened; for example, "MMMM dd" becomes "MMM
            // d", giving an abbreviated month and an unpadded day.
            string dtPattern = DateTimeFormatInfo.CurrentInfo.MonthDayPattern;
            dtPattern = dtPattern.Replace("dd", "d");
            dtPattern = dtPattern.Replace("MMMM", "MMM");
            return dt.ToString(dtPattern);
        }

        public static string ToSqlDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff", CultureInfo.InvariantCulture);
        }

        public static DateTime ToDateTimeWithoutSeconds(this DateTime dateTime)
        {
            // Only fields down to the minute are passed in, so both seconds and milliseconds drop.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, dateTime.Kind);
        }

        public static string ToOutlookSqlDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }

        public static short GetCurrentUtcMinutesOffset(this TimeZone timeZone)
        {
            // The offset is taken at the current moment, so it changes with daylight saving, and
            // the cast truncates any fractional minutes.
            return (short)timeZone.GetUtcOffset(DateTime.Now).TotalMinutes;
        }

        public static int GetWeekNumber(this DateTime value)
        {
            return CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(value, CalendarWeekRule.FirstFourDayWeek, CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);
        }

        public static DateTime GetWorkWeekStart(this DateTime value)
        {
            // DayOfWeek counts Sunday as 0. So Wednesday gives -3+1 = -2 days, the Monday before,
            // while Sunday gives +1, the following Monday.
            return value.Date.AddDays(-(int)value.DayOfWeek + (int)DayOfWeek.Monday);
        }

        public static DateTime GetWorkWeekEnd(this DateTime value)
        {
            // Wednesday gives -3+5 = +2 days. Saturday gives -1, the Friday before, and Sunday
            // gives +5.
            return value.Date.AddDays(-(int)value.DayOfWeek + (int)DayOfWeek.Friday);
        }

        public static DateTime StripSeconds(this DateTime value)
        {
            return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0, value.Kind);
        }

        public static DateTime StripMilliseconds(this DateTime value)
        {
            return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Kind);
        }

        public static DateTime RoundTo(this DateTime value, TimeSpan interval)
        {
            // A zero interval returns the value unchanged, which also keeps the modulo below from
            // dividing by zero.
            if (interval.Ticks == 0)
                return value;

            // delta is the distance past the last interval boundary, counted from tick 0. At or
            // above half the interval the value moves up by interval minus delta; otherwise it
            // moves down by delta. With 15 minutes, 10:08 has a delta of 8 minutes and becomes
            // 10:15, while 10:07 becomes 10:00.
            var delta = value.Ticks % interval.Ticks;
            var proposed = (delta >= (interval.Ticks / 2) ? interval.Ticks : 0) - delta;
            return new DateTime(value.Ticks + proposed, value.Kind);
        }
    }
}
