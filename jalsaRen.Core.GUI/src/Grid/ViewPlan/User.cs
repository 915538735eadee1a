/*
 * Builds per-user planning rows. User holds weekly workloads keyed by the week's number_year
 * string and an absence list that is created on first use. UserPlanIndexedDataSource takes tables
 * of users, work commitments, absences and optional project assignments. It creates one User per
 * user row indexed by ItemGuid, then attaches absences and workloads by UserID, so users must
 * exist first. Assignment hours are negated and summed into the same week as commitments, so a
 * week's Hours ends as commitment minus assignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
  public class User:RowItem
  {
    /// <summary>
    /// Keyed by Week.ToString(), the week number and year joined by an underscore, which is also
    /// the week column name the grid passes to GetWorkload.
    /// </summary>
    private Dictionary<string,Workload> workloads=new Dictionary<string, Workload>();

    /// <summary>
    /// Stays null until the first AddAbsence call, so a user without absences has null here, not an
    /// empty list.
    /// </summary>
    public List<Absence> Absences { get; private set; }
    public string FileAs { get; }


    /// <summary>
    /// The base gets the row and the "Users" folder name. FileAs is read from the row's FileAs
    /// column.
    /// </summary>
    public User(System.Data.DataRow row) : base(row, "Users")
    {
      FileAs = row.GetString("FileAs");
    }


    public void AddWorkload(ProjectsResourcesPlanningType projectsResourcesPlanningType, System.Data.DataRow row, string folderName)
    {
      var workload = new Workload(projectsResourcesPlanningType, row, folderName);
      AddWorkload(workload);
    }


    /// <summary>
    /// The Workload created here is returned even when its hours were merged into a workload
    /// already stored for that week, in which case the returned object is not the one in the
    /// dictionary.
    /// </summary>
    public Workload AddWorkload(Guid itemGuid, string folderName, Guid ownerGuid, int weekNumber, int year, decimal hours)
    {
      var workLoad = new Workload(itemGuid, folderName, ownerGuid, new Week(weekNumber, year), hours);
      AddWorkload(workLoad);
      return workLoad;
    }


    public Absence AddAbsence(System.DateTime startDate,System.DateTime endDate,Guid? typeGuid,Guid? stateGuid)
    {
      if (Absences == null)
      {
        Absences = new List<Absence>();
      }

      var absence=new Absence(startDate,endDate,typeGuid,stateGuid);
      Absences.Add(absence);
      return absence;
    }


    /// <summary>
    /// A fresh item Guid is generated, and the int hours are widened to decimal for the stored
    /// workload.
    /// </summary>
    public Workload AddNewWorkload(string folderName, int weekNumber, int year, int hours, Guid userGuid)
    {
      return AddWorkload(OutlookItem.CreateNewGuid(), folderName, userGuid, weekNumber, year, hours);
    }


    /// <param name="workloadKey">
    /// Week_Year
    /// </param>
    public Workload RemoveWorkload(string workloadKey)
    {
      // A missing key returns null rather than throwing.
      if (!workloads.TryGetValue(workloadKey, out var workload))
        return null;

      workloads.Remove(workloadKey);
      return workload;
    }


    /// <summary>
    /// Returns null when the user has no workload for that week.
    /// </summary>
    public Workload GetWorkload(string columnName)
    {
      // columnName is Week_Year

      if (workloads.TryGetValue(columnName, out var found))
        return found;

      return null;
    }


    #region Private methods

    /// <summary>
    /// Only the first workload of a week is stored. Later ones add only their Hours, and their
    /// other fields are dropped. Example: a commitment of 40 and an assignment stored as -8 leave
    /// 32 hours for that week.
    /// </summary>
    private void AddWorkload(Workload workload)
    {
      // be carefull: every assignment is individually calculated
      // make sum over the same week in the same year for a user (same divider)
      if (!workloads.ContainsKey(workload.Week.ToString()))
      {
        workloads.Add(workload.Week.ToString(), workload);
      }
      else
      {
        workloads[workload.Week.ToString()].Hours += workload.Hours;
      }
    }

    #endregion
  }



  internal class UserPlanIndexedDataSource : IEnumerable<User> 
  {
    #region Variables        

    /// <summary>
    /// Passed to every Workload built from a row. It decides whether assignment rows carry item and
    /// owner identity.
    /// </summary>
    private readonly ProjectsResourcesPlanningType projectsResourcesPlanningType;

    // key = userID
    private Dictionary<Guid, User> indexedDataSource;

    #endregion

    #region Constructors


    public UserPlanIndexedDataSource(ProjectsResourcesPlanningType projectsResourcesPlanningType, System.Data.DataTable allUsers, System.Data.DataTable workCommitments, System.Data.DataTable userAbsences,
      System.Data.DataTable projectAssignments = null)
    {
      // Only projectAssignments may be null. It is optional and skipped when absent.
      if (allUsers == null) throw new ArgumentNullException("allUsers");
      if (workCommitments == null) throw new ArgumentNullException("workCommitments");
      if (userAbsences == null) throw new ArgumentNullException("userAbsences");

      this.projectsResourcesPlanningType = projectsResourcesPlanningType;

      // Users are created first because absences and workloads are attached by looking up users in
      // indexedDataSource.
      CreateUsers(allUsers);
      CreateUserAbsences(userAbsences);
      CreateWorkCommitments(workCommitments,projectAssignments);


    }

    #endregion

    #region Private methods

    private void CreateUserAbsences(System.Data.DataTable userAbsences)
    {
      foreach (System.Data.DataRow row in userAbsences.Rows)
      {
        // The cast throws on DBNull. The indexer throws KeyNotFoundException if the user is not in
        // allUsers.
        var userGuid = (Guid)row["UserID"];
        indexedDataSource[userGuid].AddAbsence((DateTime)row["StartDate"],
          (DateTime)row["EndDate"],
          row.GetGuid("TypeEn"), row.GetGuid("StateEn"));
      }
    }


    /// <summary>
    /// Vytvoří záznamy pracovních úvazků a záznamy žádanek (pokud jsou dodány).
    /// </summary>
    private void CreateWorkCommitments(System.Data.DataTable workCommitments, System.Data.DataTable projectAssignments = null)
    {
      foreach (System.Data.DataRow row in workCommitments.Rows)
      {
        var userGuid = (Guid)row["UserID"];
        indexedDataSource[userGuid].AddWorkload(projectsResourcesPlanningType,row, "WorkCommitments");
      }


      // zaporna cisla aby se to v grafu odecetlo
      if (projectAssignments == null)
        return;

      foreach (System.Data.DataRow row in projectAssignments.Rows)
      {
        // The negated value is written back into the caller's row so the Workload constructor
        // reads it. Loading the same table again flips the sign back.
        row["AssignmentHours"] = row.GetDecimal("AssignmentHours", 0).Value * -1;
        var userGuid = (Guid)row["UserID"];
        indexedDataSource[userGuid].AddWorkload(projectsResourcesPlanningType, row, "ProjectAssignments");
      }
    }



    /// <summary>
    /// Vytvoří záznamy o uživatelích.
    /// </summary>
    private void CreateUsers(System.Data.DataTable allUsers)
    {
      // Sized to the user count. Add throws on a duplicate ItemGuid.
      indexedDataSource = new Dictionary<Guid, User>(allUsers.Rows.Count);
      foreach (System.Data.DataRow row in allUsers.Rows)
      {
        var user = new User(row);
        indexedDataSource.Add(user.ItemGuid, user);        
      }
    }

    #endregion

    #region Properties & Indexers


    public List<Absence> GetUserAbsences(Guid userGuid)
    {
      // Returns null for a user without absences. Throws for an unknown user.
      return indexedDataSource[userGuid].Absences;
    }

    public decimal GetWorkCommitmentHoursOfUser(Guid userGuid, string columnId)
    {
      // Odpracované hodiny uživatele v dané sloupci.

      var workload = indexedDataSource[userGuid].GetWorkload(columnId);
      // A week without a workload counts as 0 hours. An unknown user still throws from the
      // indexer.
      return workload?.Hours ?? 0;
    }

    #endregion


    public IEnumerator<User> GetEnumerator()
    {
      // Users come in Dictionary value order, not in the order of the allUsers rows.
      return indexedDataSource.Values.GetEnumerator();
    }


    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
