/*
 * Holds the hours of one week, built from a data row or from values. The row constructor reads
 * week and hours, taking hours from AssignmentHours for ProjectAssignments rows and from
 * WorkCommitment otherwise. For ManuallyEntered planning, assignment rows skip identity, leaving
 * ItemGuid and OwnerGuid empty and FolderName null. The identifier interfaces are implemented, but
 * the workload never reports a relation.
 */
using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
  /// <summary>
  /// Zobrazuje pracovní úvazek v rámci jednoho týdne do kterého spadají
  /// </summary>
  [Serializable]
  public class Workload : IPermissionItem, IItemIdentificator
  {
    public Week Week { get; set; }
    public Decimal Hours { get; set; }


    public Workload(Core.Enums.ProjectsResourcesPlanningType projectsResourcesPlanningType, DataRow data, string folderName)
    {
      Week = new Week((int)data["WeekNumber"], (int)data["Year"]);

      // AssignmentHours is cast directly, so DBNull throws InvalidCastException.
      // UserPlanIndexedDataSource writes a decimal there before this runs.
      Hours = folderName == "ProjectAssignments"
                ? (decimal)data["AssignmentHours"]
                : data.GetDecimal("WorkCommitment",0).Value;

      // for project contingent (for project planning) it is not necessary to know more
      if (projectsResourcesPlanningType == Core.Enums.ProjectsResourcesPlanningType.ManuallyEntered && folderName == "ProjectAssignments")
        return;

      ItemGuid = (Guid) data["ItemID"];
      FolderName = folderName;
      OwnerGuid = (Guid) data["OwnerGUID"];     
    }

    public Workload(Guid itemGuid, string folderName, Guid ownerGuid, Week week, decimal hours)
    {
      // Only this constructor checks the folder name. An empty string also throws
      // ArgumentNullException.
      if (string.IsNullOrEmpty(folderName))
        throw new ArgumentNullException("folderName");
                 
      ItemGuid = itemGuid;
      FolderName = folderName;
      OwnerGuid = ownerGuid;
      Week = week;
      Hours = hours;
    }

    public Guid ItemGuid { get; private set; }

    public string FolderName { get; private set; }

    public Guid OwnerGuid { get; private set; }

    public bool IsRelation => false;
    /// <summary>
    /// IsRelation is always false, and calling this always throws.
    /// </summary>
    public RelationInfo GetRelationInfo()
    {
        throw new NotSupportedException();
    }
  }
}
