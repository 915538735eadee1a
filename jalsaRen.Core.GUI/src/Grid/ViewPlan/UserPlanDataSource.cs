/*
 * Row store behind the user plan grid, with one row per user. LoadData builds an indexed source
 * from users, work commitments, absences and optional project assignments, and copies its users
 * into an array in enumeration order. The two-argument indexer reads cells according to their
 * column kind. When set, it removes, creates or updates that user's work commitment for a week
 * column and raises the matching event with the user's GUID.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Data;
    using System.Linq;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.Xml.TableDefinition;

    public class UserPlanDataSource
    {
        private readonly UserPlanColumnDefinition columnDefinition;

        private readonly Guid currentUserGuid;

        /// <summary>
        /// Null until LoadData runs; RowsCount then reports zero.
        /// </summary>
        private User[] dataSource;

        public int RowsCount => this.dataSource?.Length ?? 0;

        public event OnWorkloadChanged OnWorkloadRemoved;

        public event OnWorkloadChanged OnWorkloadUpdated;

        public event OnWorkloadChanged OnWorkloadCreated;

        public UserPlanDataSource(UserPlanColumnDefinition columnDefinition, Guid userGuid)
        {
            this.columnDefinition = columnDefinition;
            this.currentUserGuid = userGuid;
        }

        public void LoadData(ProjectsResourcesPlanningType projectsResourcesPlanningType, DataTable allUsers, DataTable workCommitments, DataTable userAbsences, DataTable projectAssignments = null)
        {
            if (allUsers == null)
            {
                throw new ArgumentNullException(nameof(allUsers));
            }

            if (workCommitments == null)
            {
                throw new ArgumentNullException(nameof(workCommitments));
            }

            if (userAbsences == null)
            {
                throw new ArgumentNullException(nameof(userAbsences));
            }

            var indexedDataSource = new UserPlanIndexedDataSource(projectsResourcesPlanningType, allUsers, workCommitments, userAbsences, projectAssignments);

            // Count() enumerates the indexed source once and the loop enumerates it again, so both
            // passes must yield the same users for the array to be filled exactly.
            this.dataSource = new User[indexedDataSource.Count()];

            // Store to local array
            int index = 0;
            foreach (User user in indexedDataSource)
            {
                this.dataSource[index] = user;
                index++;
            }
        }

        public Workload GetWorkCommitmentOfUser(int rowIndex, string columnId)
        {
            // An out-of-range row index throws from the array access.
            var user = this[rowIndex];
            return user.GetWorkload(columnId); 
        }

        public User this[int rowIndex]
        {
            get
            {
                return this.dataSource[rowIndex];
            }
        }

        public object this[int row, string columnId]
        {
            get
            {
                TableColumn column = this.columnDefinition[columnId];
                User user = this.dataSource[row];
                // Week columns give the hours, or null when no commitment exists; other columns,
                // including unknown ids, are read from the user row.
                if (column is WeekColumn)
                {
                    return user.GetWorkload(columnId)?.Hours;
                }
                
                return user[columnId];
            }

            set
            {
                User user = this.dataSource[row];
                // Values must be boxed ints; this unboxing cast throws for null or any other type.
                int intValue = (int)value;
                // Zero clears the cell; the removed event fires only when a commitment was there.
                if (intValue == 0)
                {
                    // Remove work
                    Workload workload = user.RemoveWorkload(columnId);
                    if (workload != null)
                    {
                        this.OnWorkloadRemoved?.Invoke(new WorkloadChangeEventArgs(user.ItemGuid, workload));
                    }

                    return;
                }

                // Update work
                Workload cellWorkload = user.GetWorkload(columnId);
                if (cellWorkload == null)
                {
                    // Create work
                    string[] columnIdParts = columnId.Split('_');

                    cellWorkload = user.AddNewWorkload(
                        "WorkCommitments",
                        Convert.ToInt32(columnIdParts[0]),
                        Convert.ToInt32(columnIdParts[1]),
                        intValue,
                        this.currentUserGuid);

                    this.OnWorkloadCreated?.Invoke(new WorkloadChangeEventArgs(user.ItemGuid, cellWorkload));

                    return;
                }

                // Re-entering the same hours changes nothing and raises no event.
                if (cellWorkload.Hours != intValue)
                {
                    // Update work hours value
                    cellWorkload.Hours = intValue;

                    this.OnWorkloadUpdated?.Invoke(new WorkloadChangeEventArgs(user.ItemGuid, cellWorkload));
                }
            }
        }
    }
}
