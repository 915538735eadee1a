/*
 * Virtual list for the user plan grid. Cell reads and writes go to a UserPlanDataSource by row
 * index and column name. The data source's workload create, remove and update events are re-raised
 * as this class's own events. Week cells that overlap an absence are reported as absence cells.
 * LoadData must run before the grid reads rows, because it sets the data table and initializes the
 * row count.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.EventArgs;
using System;
using System.Collections.Generic;


namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
  /// <summary>
  /// UserVirtualList is <see cref="VirtualListBase"/> for <see cref="GridControl"/> used for UserPlan. UserPlan shows weekly capacities of one user. 
  /// </summary>
  public class UserVirtualList : ViewVirtualList
  {
    #region Events


    public event OnWorkloadChanged OnWorkCommitmentCreated;
    public event OnWorkloadChanged OnWorkCommitmentRemoved;
    public event OnWorkloadChanged OnWorkCommitmentUpdated;


    #endregion



    /// <summary>
    /// Created once in the constructor for the given user Guid and kept for the list's lifetime.
    /// </summary>
    protected readonly UserPlanDataSource dataSource;


    public UserVirtualList(UserPlanColumnDefinition columnDefinition, Guid userGuid) : base(columnDefinition)
    {
      dataSource=new UserPlanDataSource(columnDefinition,userGuid);
      // Outside subscribers attach to this class's events. These handlers only forward each event
      // argument unchanged.
      dataSource.OnWorkloadCreated += dataSource_OnWorkCommitmentCreated;
      dataSource.OnWorkloadRemoved += dataSource_OnWorkCommitmentRemoved;
      dataSource.OnWorkloadUpdated += dataSource_OnWorkCommitmentUpdated;
    }

    private void dataSource_OnWorkCommitmentUpdated(WorkloadChangeEventArgs e)
    {
      OnWorkCommitmentUpdated?.Invoke(e);
    }

    private void dataSource_OnWorkCommitmentRemoved(WorkloadChangeEventArgs e)
    {
      OnWorkCommitmentRemoved?.Invoke(e);
    }

    private void dataSource_OnWorkCommitmentCreated(WorkloadChangeEventArgs e)
    {
      OnWorkCommitmentCreated?.Invoke(e);
    }


    public virtual void LoadData(ProjectsResourcesPlanningType projectsResourcesPlanningType, System.Data.DataTable users, System.Data.DataTable workCommitments, System.Data.DataTable userAbsences,
      System.Data.DataTable projectAssignments = null)
    {
      // Assigned before Initialize because CreateColumnCollection reads column types from data for
      // columns that are neither user nor week columns.
      data = users;

      dataSource.LoadData(projectsResourcesPlanningType, users, workCommitments, userAbsences, projectAssignments);
      Initialize(dataSource.RowsCount);
    }


    public override object GetRowValue(object row, int colIndex)
    {
      return dataSource[(int)row, columnCollection[colIndex].Name];
    }

    public override void SetRowValue(object row, int colIndex, object value)
    {
      // Only a boxed int or null is accepted. A long or decimal value throws ArgumentException,
      // and null is stored as 0.
      int? hours = value as int?;

      if ((value != null) && hours == null)
        throw new ArgumentException(string.Format("Invalid type '{0}' of data",value.GetType()), "value");


      dataSource[(int) row, columnCollection[colIndex].Name] = (object)hours ?? 0;      
    }


    public Workload GetWorkCommitmentOfUser(int rowIndex,string columnId)
    {
      return dataSource.GetWorkCommitmentOfUser(rowIndex, columnId);
    }


    /// <summary>
    /// Cells outside week columns, and week cells with no overlapping absence, are Other.
    /// </summary>
    public override CellTypeEnum GetCellType(int rowIndex, int columnIndex)
    {
      if (IsWeekYearColumn(columnIndex))
      {
        var user = dataSource[rowIndex];
        if (HasWeekYearSomeAbsence(columnIndex, user.Absences))
        {
          return CellTypeEnum.Absence;
        }
      }

      return CellTypeEnum.Other;
    }

    /// <param name="rowIndex">Index of the row</param>
    /// <param name="columnId">Week_Year</param>
    public IEnumerable<Absence> GetCellAbsences(int rowIndex,string columnId)
    {
      // The result is null, not empty, when the user has no absences.
      var absences = dataSource[rowIndex].Absences;
      return GetAbsencesForWeekYearColumn(absences, columnId);
    }
  }
}
