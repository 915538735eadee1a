/*
 * Virtual list that feeds the project plan grid, with one row per project–user pair. It forwards
 * cell reads and writes to ProjectPlanDataSource and re-raises that source's create, remove and
 * update events as its own assignment events. A second source, built from work commitments and
 * absences, supplies each user's available hours and absences. GetCellType combines these into a
 * cell style. A cell is overtime when the user's summed project hours exceed the available hours,
 * absence when an absence falls in the week, and project time when the week overlaps the project's
 * dates.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.GUI.EventArgs;

    public class ProjectVirtualList : ViewVirtualList
    {
        /// <summary>
        /// Rebuilt on each LoadData; the absence and available-hours methods read it, so LoadData
        /// must run before them.
        /// </summary>
        private UserPlanIndexedDataSource workCommitmentsDataSource;

        private readonly ProjectPlanDataSource dataSource;

        /// <summary>
        /// Create new project assignment of specified user.
        /// </summary>
        public event OnProjectWorkloadChanged OnProjectAssignmentCreated;

        /// <summary>
        /// Remove project assignment of specified user.
        /// </summary>
        public event OnProjectWorkloadChanged OnProjectAssignmentRemoved; 

        /// <summary>
        /// Update project assignment of specified user.
        /// </summary>
        public event OnProjectWorkloadChanged OnProjectAssignmentUpdated; 

        public ProjectVirtualList(ProjectPlanColumnDefinition columnDefinition, Guid userGuid)
            : base(columnDefinition)
        {
            this.dataSource = new ProjectPlanDataSource(columnDefinition, userGuid);

            // Each data source event is re-raised only if this list has a subscriber at that
            // moment, so subscribers may attach after construction.
            this.dataSource.OnWorkloadCreated += new OnProjectWorkloadChanged(x =>
                {
                    if (this.OnProjectAssignmentCreated != null)
                    {
                        this.OnProjectAssignmentCreated(x);
                    }
                });

            this.dataSource.OnWorkloadRemoved += new OnProjectWorkloadChanged(x =>
                {
                    if (this.OnProjectAssignmentRemoved != null)
                    {
                        this.OnProjectAssignmentRemoved(x);
                    }
                });
            
            this.dataSource.OnWorkloadUpdated += new OnProjectWorkloadChanged(x =>
                {
                    if (this.OnProjectAssignmentUpdated != null)
                    {
                        this.OnProjectAssignmentUpdated(x);
                    }
                });
        }

        public void LoadData(ProjectsResourcesPlanningType projectsResourcesPlanningType, DataTable users, DataTable projects, DataTable projectUsersRelations, DataTable assignments, DataTable workCommitments, DataTable userAbsences)
        {
            // The base list keeps the projects table, but the row count passed to Initialize comes
            // from the project–user pairs.
            this.data = projects;

            this.dataSource.LoadData(projectsResourcesPlanningType, users, projects, projectUsersRelations, assignments);

            // Project assignments are passed as null, so this source contributes only commitments
            // and absences.
            this.workCommitmentsDataSource = new UserPlanIndexedDataSource(projectsResourcesPlanningType, users, workCommitments, userAbsences, null);

            this.Initialize(this.dataSource.RowsCount);
        }

        public override object GetRowValue(object row, int colIndex)
        {
            return this.dataSource[(int)row, this.columnCollection[colIndex].Name];
        }

        public override void SetRowValue(object row, int colIndex, object value)
        {
            // Only ints or null are accepted; null becomes 0, which clears the cell's workload.
            if (value != null && !(value is int))
            {
                throw new ArgumentException(string.Format("Invalid type '{0}' of data", value.GetType()), "value");
            }

            this.SetRowValue((int)row, this.columnCollection[colIndex].Name, value ?? 0);
        }

        public void SetRowValue(int rowIndex, string columnName, object value)
        {
            this.dataSource[rowIndex, columnName] = value;
        }

        public Workload GetProjectAssignment(int rowIndex, string columnId)
        {
            return this.dataSource.GetProjectAssignment(rowIndex, columnId);
        }

        /// <summary>
        /// Gets absences of the row's user falling into the specified week column.
        /// </summary>
        public IEnumerable<Absence> GetCellAbsences(int rowIndex, string columnId)
        {
            User user = this.dataSource[rowIndex].User;
            List<Absence> result = this.workCommitmentsDataSource.GetUserAbsences(user.ItemGuid);

            // Keeps only those of the user's absences that fall into the week of the given column.
            return GetAbsencesForWeekYearColumn(result, columnId);
        }

        public decimal GetCellAvailableWorkload(int rowIndex, string columnId)
        {
            User user = this.dataSource[rowIndex].User;
            // Available hours come from the user's work commitments for the week, not from project
            // assignments.
            return this.workCommitmentsDataSource.GetWorkCommitmentHoursOfUser(user.ItemGuid, columnId);
        }

        public decimal GetTotalWorkloadOfUser(int rowIndex, string columnId)
        {
            User user = this.dataSource[rowIndex].User;
            return this.GetTotalWorkloadOfUser(user.ItemGuid, columnId);
        }

        private decimal GetTotalWorkloadOfUser(Guid userGuid, string columnId)
        {
            return this.dataSource.GetTotalWorkloadOfUser(userGuid, columnId);
        }

        public Project GetProjectByRowIndex(int rowIndex)
        {
            return this.dataSource[rowIndex].Project;
        }

        public ProjectUser GetProjectUserByRowIndex(int rowIndex)
        {
            return this.dataSource[rowIndex];
        }

        /// <summary>
        /// Overtime takes precedence and may combine with absence or, failing that, with project
        /// time; otherwise absence wins over project time. For example, an overtime cell in an
        /// absence week that also overlaps the project gives Overtime | Absence.
        /// </summary>
        public override CellTypeEnum GetCellType(int rowIndex, int columnIndex)
        {
            if (!this.IsWeekYearColumn(columnIndex))
            {
                return CellTypeEnum.Other;
            }

            ProjectUser projectUser = this.dataSource[rowIndex];
            bool isOvertime = this.IsCellOvertimeType(projectUser, rowIndex, columnIndex);
            bool isUserAbsent = this.IsCellUserAbsence(projectUser.User.ItemGuid, columnIndex);
            bool hasUserProject = this.IsCellProjectTimeType(projectUser.Project, columnIndex);
            if (isOvertime)
            {
                if (isUserAbsent)
                {
                    return CellTypeEnum.Overtime | CellTypeEnum.Absence;
                }

                if (hasUserProject)
                {
                    return CellTypeEnum.Overtime | CellTypeEnum.ProjectTime;
                }

                return CellTypeEnum.Overtime;
            }

            if (isUserAbsent)
            {
                return CellTypeEnum.Absence;
            }

            if (hasUserProject)
            {
                return CellTypeEnum.ProjectTime;
            }

            return CellTypeEnum.Other;
        }
        
        private bool IsCellUserAbsence(Guid userGuid, int columnIndex)
        {
            List<Absence> absences = this.workCommitmentsDataSource.GetUserAbsences(userGuid);

            return this.HasWeekYearSomeAbsence(columnIndex, absences);
        }

        private bool IsCellOvertimeType(ProjectUser projectUser, int rowIndex, int columnIndex)
        {
            string columnId = this.columnCollection[columnIndex].Name;

            // No value have been planned -> ignore
            object assignmentValue = this.dataSource[rowIndex, columnId];
            if (assignmentValue == null || (decimal)assignmentValue == 0)
            {
                return false;
            }

            Guid userGuid = projectUser.User.ItemGuid;
            decimal totalHoursOfWorkOfUser = this.workCommitmentsDataSource.GetWorkCommitmentHoursOfUser(userGuid, columnId);
            decimal totalHoursOfProjectLoadsOfUser = this.GetTotalWorkloadOfUser(userGuid, columnId);

            // Absence can overlaps the workload hours
            if (totalHoursOfWorkOfUser < totalHoursOfProjectLoadsOfUser)
            {
                return true;
            }
            
            return false;
        }

        private bool IsCellProjectTimeType(Project project, int columnIndex)
        {
            // Projects without a start or any close date are never marked as project time.
            if (!project.ProjectStart.HasValue || !project.ProjectClose.HasValue)
            {
                return false;
            }

            WeekYear weekYear = this.GetWeekYearFromColumn(columnIndex);

            return this.IsWeekPartOfProject(project, weekYear);
        }

        /// <summary>
        /// For a project running from the middle of one week to the middle of the next, the first
        /// week passes the second test because its end lies inside the project. The next week
        /// passes the third test because its start lies inside the project and the project ends
        /// within it.
        /// </summary>
        public bool IsWeekPartOfProject(Project project, WeekYear weekYear)
        {
            DateTime projectStart = project.ProjectStart.Value;
            DateTime projectEnd = project.ProjectClose.Value;

            // Project:           projectStart --- projectEnd
            // Project Week: weekStart ------------------- weekEnd
            if (weekYear.WeekStart <= projectStart && projectEnd <= weekYear.WeekEnd)
            {
                return true;
            }

            // Project: projectStart -------- projectEnd
            // Project Week:               weekStart --- weekEnd
            if (projectStart <= weekYear.WeekEnd && weekYear.WeekEnd <= projectEnd)
            {
                return true;
            }
            
            // Project: projectStart -------- projectEnd
            // Project Week:       weekStart --- weekEnd
            if (projectStart <= weekYear.WeekStart && weekYear.WeekStart <= projectEnd && projectEnd <= weekYear.WeekEnd)
            {
                return true;
            }

            return false;
        }
    }
}
