/*
 * Read-only user plan list that also marks weeks in which a user has project assignments. LoadData
 * fills the base user rows and then the per-user project workload lookup from the same assignment
 * table. GetCellType and GetProjectWorkloads read both, so LoadData must run first.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using jalsaRen.Core.Enums;

    public class UserAvailableResourcesVirtualList : UserVirtualList
    {
        private readonly UserAvailableResourcesDataSource availableResourcesDataSource;

        public UserAvailableResourcesVirtualList(UserPlanColumnDefinition columnDefinition, Guid userGuid)
            : base(columnDefinition, userGuid)
        {
            this.availableResourcesDataSource = new UserAvailableResourcesDataSource();
        }

        /// <summary>
        /// Every edit made through the grid throws, so hours cannot be changed from this list.
        /// </summary>
        public override void SetRowValue(object row, int colIndex, object value)
        {
            throw new NotSupportedException("This data source is read-only source.");
        }

        public void LoadData(ProjectsResourcesPlanningType projectsResourcesPlanningType, DataTable users, DataTable workCommitments, DataTable userAbsences, DataTable projects, DataTable projectAssignments)
        {
            base.LoadData(projectsResourcesPlanningType, users, workCommitments, userAbsences, projectAssignments);

            this.availableResourcesDataSource.LoadData(projectsResourcesPlanningType, projects, projectAssignments);
        }

        public override CellTypeEnum GetCellType(int rowIndex, int columnIndex)
        {
            if (!this.IsWeekYearColumn(columnIndex))
            {
                return CellTypeEnum.Other;
            }

            User user = this.dataSource[rowIndex];
            WeekYear weekYear = this.GetWeekYearFromColumn(columnIndex);

            // Absences come from the User row itself here, whereas the project list asks a
            // separate source.
            bool isUserAbsent = this.HasWeekYearSomeAbsence(columnIndex, user.Absences);
            bool hasProjectOverworked = this.availableResourcesDataSource.ContainsProjectWorkloads(user.ItemGuid, weekYear);

            // Absence and allocated project can combine; for example, a week with an absence and
            // any assignment gives Absence | HasAllocatedProject.
            if (isUserAbsent && hasProjectOverworked)
            {
                return CellTypeEnum.Absence | CellTypeEnum.HasAllocatedProject;
            }

            if (isUserAbsent)
            {
                return CellTypeEnum.Absence;
            }

            if (hasProjectOverworked)
            {
                return CellTypeEnum.HasAllocatedProject;
            }

            return CellTypeEnum.Other;
        }

        /// <summary>
        /// Returns null for non-week columns and for users with no assignments; otherwise the
        /// workloads of that week, which may be none.
        /// </summary>
        public IEnumerable<ProjectWorkload> GetProjectWorkloads(int rowIndex, int columnIndex)
        {
            if (!this.IsWeekYearColumn(columnIndex))
            {
                return null;
            }

            User user = this.dataSource[rowIndex];
            WeekYear weekYear = this.GetWeekYearFromColumn(columnIndex);

            return this.availableResourcesDataSource.GetProjectWorkloads(user.ItemGuid, weekYear);
        }
    }
}
