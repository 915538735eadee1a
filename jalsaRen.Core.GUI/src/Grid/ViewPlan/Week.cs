/*
 * Immutable pair of week number and year. ToString joins them with an underscore, and that string
 * serves as the key for workloads and week column names.
 */
using System;


namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
  [Serializable]
  public class Week
  {   
    public int WeekNumber { get; }

    public int Year { get; }


    public Week(int weekNumber, int year)
    {
      WeekNumber = weekNumber;
      Year = year;
    }
    
    public override string ToString()
    {
      return $"{WeekNumber}_{Year}";
    }
  }
}
