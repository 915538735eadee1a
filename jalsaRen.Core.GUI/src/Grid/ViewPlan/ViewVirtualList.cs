/*
 * Abstract base for plan grids. It builds one property descriptor per column definition: user
 * columns are typed as string, week columns as int, and others from the loaded data table. Week
 * column names in number_year form are parsed into WeekYear values to test which absences overlap
 * that week. WeekColumn defines a fixed-size, non-movable week column named by its WeekYear
 * string, which matches the keys User uses for workloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
  public abstract class ViewVirtualList : VirtualListBase
  {
    protected readonly PlanColumnDefinition columnDefinition;
    /// <summary>
    /// Must be set by the subclass before CreateColumnCollection runs if the definition has columns
    /// other than user or week columns.
    /// </summary>
    protected System.Data.DataTable data;



    public ViewVirtualList(PlanColumnDefinition columnDefinition)
    {
      this.columnDefinition = columnDefinition;
    }

    protected override void CreateColumnCollection()
    {     
      var columnsDescriptors = new List<VirtualPropertyDescriptor>(columnDefinition.Count());
      var columnIndex = 0;
      foreach (var columnDef in columnDefinition)
      {
        System.Type colDataType;

        if (columnDef is UserColumn)
        {
          colDataType = typeof (string);
        }
        else if (columnDef is WeekColumn)
        {      
          colDataType = typeof (int);
        }
        else
        {   
          // Throws if the data table has no column with this name.
          colDataType = data.Columns[columnDef.ColumnName].DataType;
        }

        // The running index makes descriptor positions follow the definition order, which is the
        // colIndex later passed to GetRowValue and SetRowValue.
        var vpd = new VirtualPropertyDescriptor(this, columnIndex, columnDef.ColumnName, colDataType, false);
        columnsDescriptors.Add(vpd);
        columnIndex++;
      }

      columnCollection = new PropertyDescriptorCollection(columnsDescriptors.ToArray());
    }


    public override abstract object GetRowValue(object row, int colIndex);


    public override abstract void SetRowValue(object row, int colIndex, object value);


    protected bool IsWeekYearColumn(int columnIndex)
    {
      return IsWeekYearColumn(columnCollection[columnIndex].Name);
    }


    public bool IsWeekYearColumn(string columnName)
    {
      // Looks the column definition up by name and checks its type.
      return columnDefinition[columnName] is WeekColumn;
    }


    public WeekYear GetWeekYearFromColumn(string columnId)
    {
      // Expects number_year. A name without an underscore throws IndexOutOfRangeException, and
      // non-numeric parts throw FormatException.
      var weekYear = columnId.Split('_');

      var weekNumberForWeekStart = Convert.ToInt32(weekYear[0]);
      var yearForWeekStart = Convert.ToInt32(weekYear[1]);

      var weekStart =
        new jalsaRen.Core.GUI.Helpers.WeekYearHelper().GetFirstDayOfWeekInYear(weekNumberForWeekStart, yearForWeekStart);

      return new WeekYear(weekNumberForWeekStart, yearForWeekStart, weekStart);
    }


    protected WeekYear GetWeekYearFromColumn(int columnIndex)
    {
      var weekYear = columnCollection[columnIndex].Name;
      return GetWeekYearFromColumn(weekYear);
    }


    protected bool HasWeekYearSomeAbsence(int weekYearColumnIndex, List<Absence> absences)
    {
      if (absences.IsEmpty())
        return false;

      var weekYear = GetWeekYearFromColumn(weekYearColumnIndex);
      // Inclusive overlap. Example: for a week from day 10 to day 16, an absence from day 16 to
      // day 20 counts because 16 <= 16 and 20 >= 10. Full DateTime values are compared, and
      // WeekEnd falls at WeekStart's time of day, so an absence starting later on the last day
      // does not count.
      return absences.Exists(x => (x.StartDate <= weekYear.WeekEnd && x.EndDate >= weekYear.WeekStart));
    }


    public abstract CellTypeEnum GetCellType(int rowIndex, int columnIndex);


    protected Absence[] GetAbsencesForWeekYearColumn(List<Absence> absences, string columnId)
    {
      // Returns null, not an empty array, when there are no absences.
      if (absences.IsEmpty())
        return null;

      var weekYear = GetWeekYearFromColumn(columnId);

      return absences
        .Where(x => (x.StartDate <= weekYear.WeekEnd && x.EndDate >= weekYear.WeekStart))
        .ToArray();
    }
  }



  /// <summary>
  /// Definuje sloupec pro týden a rok
  /// </summary>
  internal class WeekColumn : TableColumn
  {
    /// <summary>
    /// ID 
    /// </summary>
    public WeekYear WeekYear { get; private  set; }


    public WeekColumn(int week, int year, DateTime weekStart)
    {
      WeekYear = new WeekYear(week, year, weekStart);
      // Using the WeekYear string as the column name lets cell lookups use the same key as User's
      // workload dictionary.
      ColumnName = WeekYear.ToString();
      Caption = GetColumnCaption();
      Width = 105;
      HorizAlignment = "Center";
      EditableInternal = 1;
      AllowMove = false;
      AllowShowHide = false;
      AllowSize = false;
      AllowGroup = false;
      AllowSort = false;
    }

    private string GetColumnCaption()
    {

      // Caption has two lines: the localized WEEK text with week number and year, then the start
      // and end day of the week.
      return string.Format("{0} {1}, {2}\n{3} - {4}",
        Core.Resources.StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(WeekColumn)), "WEEK"),
        WeekYear.WeekNumber.ToString(), WeekYear.Year.ToString(),
        WeekYear.WeekStart.ToDayAndMonthString(),
        WeekYear.WeekEnd.ToDayAndMonthString());
    }
  }
}
