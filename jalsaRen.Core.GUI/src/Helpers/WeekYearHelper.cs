/*
 * Computes ISO 8601 week numbers with the invariant culture's calendar. It also gives the number
 * of weeks in a year and the Monday that starts a given week.
 */
using System;

namespace jalsaRen.Core.GUI.Helpers
{
    public class WeekYearHelper
    {
        private int GetIso8601WeekOfYear(DateTime time)
        {
            DayOfWeek day = calendar.GetDayOfWeek(time);

            // The .NET FirstFourDayWeek rule can give late-December Mondays to Wednesdays week 53
            // where ISO gives week 1. Moving them to the Thursday fixes this. For example, Monday
            // 31 Dec 2018 gives 53, but Thursday 3 Jan 2019 gives 1.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }

            return calendar.GetWeekOfYear(time, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        public int GetWeekOfYear(DateTime date)
        {
            return GetIso8601WeekOfYear(date);
        }

        public int GetCurrentWeek()
        {
            return GetWeekOfYear(DateTime.Now);
        }

        public int GetTotalNumberWeekInYear(int year)
        {
            // 31 December can fall in week 1 of the next year; 28 December always lies in its own
            // year's last week. For 2018, Dec 31 gives 1, so Dec 28 gives 52.
            int weekCount = GetWeekOfYear(new DateTime(year, 12, 31));

            if (weekCount != 1)
                return weekCount;

            return GetWeekOfYear(new DateTime(year, 12, 28));
        }

        public int GetTotalNumberWeekInThisYear()
        {
            int year = DateTime.Now.Year;
            return GetTotalNumberWeekInYear(year);
        }

        public DateTime GetFirstDayOfWeekInYear(int week, int year)
        {
            var last = GetFirstDayOfWeekInYear(year);

            // The week number is not validated; week 0 gives the Monday one week before week 1.
            return last.AddDays((week - 1) * 7);
        }

        public DateTime GetFirstDayOfWeekInYear(int year)
        {
            // Moves 1 January to the Monday of ISO week 1: backward for Tuesday to Thursday,
            // forward for Friday to Sunday. For example, Friday 1 Jan 2021 plus 3 days gives
            // Monday 4 Jan 2021.
            var result = new DateTime(year, 1, 1);

            switch (result.DayOfWeek)
            {
                case DayOfWeek.Tuesday:
                    result = result.AddDays(-1);
                    break;

                case DayOfWeek.Wednesday:
                    result = result.AddDays(-2);
                    break;

                case DayOfWeek.Thursday:
                    result = result.AddDays(-3);
                    break;

                case DayOfWeek.Friday:
                    result = result.AddDays(3);
                    break;

                case DayOfWeek.Saturday:
                    result = result.AddDays(2);
                    break;

                case DayOfWeek.Sunday:
                    result = result.AddDays(1);
                    break;
            }

            return result;
        }

        /// <summary>
        /// The invariant calendar keeps results independent of the current thread culture.
        /// </summary>
        private readonly System.Globalization.Calendar calendar = System.Globalization.CultureInfo.InvariantCulture.Calendar;
    }
}
