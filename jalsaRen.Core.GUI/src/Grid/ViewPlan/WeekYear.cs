/*
 * A Week that also carries its start date. The end is the start plus six days. The <= and >=
 * operators compare start dates, < and > compare end dates, and CompareTo compares start dates; ==
 * is not overloaded and stays reference equality. GetNextWeek rolls into week 1 of the next year
 * after the helper's last week for the year.
 */
using jalsaRen.Core.GUI.Helpers;
using System;


namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
  public class WeekYear : Week, IComparable
  {
    public  DateTime WeekStart { get;}
    public DateTime WeekEnd => WeekStart.AddDays(6);


    public WeekYear(int weekNumber, int year, DateTime weekStart) : base(weekNumber, year)
    {
      WeekStart = weekStart;
    }


    /// <summary>
    /// A null operand throws NullReferenceException, since no null check is made.
    /// </summary>
    public static bool operator <=(WeekYear wy1, WeekYear wy2)
    {
      return wy1.WeekStart <= wy2.WeekStart;
    }


    public static bool operator >=(WeekYear wy1, WeekYear wy2)
    {
      return wy2 <= wy1;
    }


    public static bool operator <(WeekYear wy1, WeekYear wy2)
    {
      // With WeekEnd always six days after WeekStart, this gives the same order as comparing start
      // dates.
      return wy1.WeekEnd < wy2.WeekEnd;
    }


    public static bool operator >(WeekYear wy1, WeekYear wy2)
    {
      return wy2 < wy1;
    }

    public WeekYear GetNextWeek()
    {
      // Example: in a year the helper reports as having 52 weeks, week 52 is followed by week 1 of
      // the next year, starting the day after WeekEnd.
      if (new WeekYearHelper().GetTotalNumberWeekInYear(Year) == WeekNumber)
      {
        return new WeekYear(1, Year + 1, WeekEnd.AddDays(1));
      }

      return new WeekYear(WeekNumber + 1, Year, WeekEnd.AddDays(1));
    }

    public int CompareTo(object obj)
    {

      var weekYear = obj as WeekYear;
      // A null argument also takes this path and throws ArgumentException.
      if (weekYear == null)
        throw new ArgumentException("Only objects of type WeekYear can be compared with WeekYear", "obj");

      if (WeekStart == weekYear.WeekStart)
        return 0;

      return WeekStart > weekYear.WeekStart ? 1 : -1;
    }
  }
}
