/*
 * Row store behind the project plan grid, where each row pairs a project with one user assigned to
 * it. LoadData must run before any indexer is used. It builds a project lookup, then a sorted row
 * array from the project–user relations, then attaches assignment hours to each row's user. The
 * two-argument indexer reads a cell according to its column kind. When set, it removes, creates or
 * updates the user's workload for a week column and raises the matching event. Per-user weekly
 * totals across rows are cached, and the cache entry for a cell is dropped whenever that cell is
 * set.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.Xml.TableDefinition;

    internal class ProjectPlanDataSource
    {
        private readonly ProjectPlanColumnDefinition columnDefinition;

        private readonly Guid userGuid;

        /// <summary>
        /// Every project keyed by its ItemGuid, filled first so that relation rows can resolve
        /// their project.
        /// </summary>
        private Dictionary<Guid, Project> allProjects;

        /// <summary>
        /// One entry per relation row, sorted by project name; grid row indexes point into this
        /// array. It is null until LoadData runs.
        /// </summary>
        private ProjectUser[] dataSource;
        
        private ProjectsResourcesPlanningType projectsResourcesPlanningType;
        
        public int RowsCount
        {
            get
            {
                return this.dataSource?.Length ?? 0;
            }
        }

        public event OnProjectWorkloadChanged OnWorkloadRemoved;

        public event OnProjectWorkloadChanged OnWorkloadUpdated;

        public event OnProjectWorkloadChanged OnWorkloadCreated;

        /// <summary>
        /// Summed hours keyed by the user GUID string followed by the column id, filled on demand
        /// by GetTotalWorkloadOfUser.
        /// </summary>
        private Dictionary<string, decimal> cacheUserWeekTotalWorkload = new Dictionary<string, decimal>();

        public ProjectPlanDataSource(ProjectPlanColumnDefinition columnDefinition, Guid userGuid)
        {
            this.columnDefinition = columnDefinition;
            this.userGuid = userGuid;
        }

        public void LoadData(ProjectsResourcesPlanningType projectsResourcesPlanningType, DataTable users, DataTable projects, DataTable projectUsersRelations, DataTable assignments)
        {
            if (users == null)
            {
                throw new ArgumentNullException("users");
            }

            if (projects == null)
            {
                throw new ArgumentNullException("projects");
            }

            if (projectUsersRelations == null)
            {
                throw new ArgumentNullException("projectUsersRelations");
            }

            if (assignments == null)
            {
                throw new ArgumentNullException("assignments");
            }

            // Order matters: relations look up projects in allProjects, and assignments search the
            // row array built from the relations.
            this.projectsResourcesPlanningType = projectsResourcesPlanningType;
            CreateAllProjects(projects);
            CreateUsersToProjects(users, projectUsersRelations);
            CreateAssignments(assignments);
        }

        private void CreateAssignments(DataTable assignments)
        {
            foreach (DataRow row in assignments.Rows)
            {
                // Linear search for each assignment row. An assignment whose project–user pair has
                // no relation row is skipped, and only the first matching row receives the
                // workload.
                ProjectUser projectUser = dataSource.FirstOrDefault(x => x.Project.ItemGuid == (Guid)row["ProjectID"] && x.User.ItemGuid == (Guid)row["UserID"]);
                if (projectUser != null)
                {
                    projectUser.User.AddWorkload(projectsResourcesPlanningType, row, "ProjectAssignments");
                }
            }
        }

        public ProjectUser this[int row] { get { return dataSource[row]; } }

        /// <summary>
        /// Cell read: the user column gives the user's name; a week column gives that user's hours
        /// for the week, or null when there are none; any other column is read from the project
        /// row. An unknown column id yields a null column and falls through to the project lookup.
        /// </summary>
        public object this[int row, string columnId]
        {
            get
            {
                TableColumn column = this.columnDefinition[columnId];
                ProjectUser projectUser = dataSource[row];
                if (column is UserColumn)
                {
                    return projectUser.User.FileAs;
                }

                if (column is WeekColumn)
                {
                    Workload workload = projectUser.User.GetWorkload(columnId);
                    if (workload == null)
                    {
                        return null;
                    }

                    return workload.Hours;
                }

                return projectUser.Project[columnId];
            }

            set
            {
                ProjectUser projectUser = dataSource[row];
                // Values must be boxed ints; ProjectVirtualList turns null into 0 before calling.
                int intValue = (int)value;
                // Drops the cached total for this user and column, so the next total read
                // recomputes it.
                this.cacheUserWeekTotalWorkload.Remove(projectUser.User.ItemGuid.ToString() + columnId);
                // Zero means clear the cell; the removed event fires only if a workload actually
                // existed.
                if (intValue == 0)
                {
                    // Remove work
                    Workload workload = projectUser.User.RemoveWorkload(columnId);
                    if (workload != null)
                    {
                        if (this.OnWorkloadRemoved != null)
                        {
                            this.OnWorkloadRemoved(new ProjectWorkloadChangeEventArgs(projectUser.User.ItemGuid, projectUser.Project.ItemGuid, workload));
                        }
                    }

                    return;
                }

                // Update work
                Workload cellWorkload = projectUser.User.GetWorkload(columnId);
                if (cellWorkload == null)
                {
                    // Create work
                    string[] columnIdParts = columnId.Split('_');

                    cellWorkload = projectUser.User.AddNewWorkload(
                        "ProjectAssignments",
                        Convert.ToInt32(columnIdParts[0]),
                        Convert.ToInt32(columnIdParts[1]),
                        intValue,
                        this.userGuid);

                    if (this.OnWorkloadCreated != null)
                    {
                        this.OnWorkloadCreated(new ProjectWorkloadChangeEventArgs(projectUser.User.ItemGuid, projectUser.Project.ItemGuid, cellWorkload));
                    }
                    
                    return;
                }

                // Writing the same hours again changes nothing and raises no event.
                if (cellWorkload.Hours != intValue)
                {
                    // Update work hours value
                    cellWorkload.Hours = intValue;

                    if (this.OnWorkloadUpdated != null)
                    {
                        this.OnWorkloadUpdated(new ProjectWorkloadChangeEventArgs(projectUser.User.ItemGuid, projectUser.Project.ItemGuid, cellWorkload));
                    }
                }
            }
        }

        public Workload GetProjectAssignment(int rowIndex, string columnId)
        {
            // Non-week columns return null, so callers can pass any column id.
            TableColumn column = this.columnDefinition[columnId];
            if (!(column is WeekColumn))
            {
                return null;
            }

            return this.dataSource[rowIndex].User.GetWorkload(columnId);
        }

        public decimal GetTotalWorkloadOfUser(Guid userGuid, string columnId)
        {
            // The key is the GUID's string form followed by the column id, matching the key that
            // the setter removes.
            string cachedUserColumnIdKey = userGuid + columnId;

            decimal workload;
            if (this.cacheUserWeekTotalWorkload.TryGetValue(cachedUserColumnIdKey, out workload))
            {
                return workload;
            }

            // Sums the hours of every row that belongs to this user. For example, a user on three
            // projects with 8, 16 and no hours in a week totals 24.
            foreach (ProjectUser projectUser in this.dataSource)
            {
                if (projectUser.User.ItemGuid != userGuid)
                {
                    continue;
                }

                Workload wc = projectUser.User.GetWorkload(columnId);
                if (wc == null)
                {
                    continue;
                }

                workload += wc.Hours;
            }

            // A zero total is cached too, so a user with no hours is not rescanned until one of
            // that user's cells in this column is set.
            this.cacheUserWeekTotalWorkload.Add(cachedUserColumnIdKey, workload);
            return workload;
        }
        
        private void CreateUsersToProjects(DataTable users, DataTable projectUsersRelations)
        {
            List<ProjectUser> result = new List<ProjectUser>();

            // Loops trought all rows and add users to projects
            foreach (DataRow relationData in projectUsersRelations.Rows)
            {
                Guid userGuid = (Guid)relationData["UserID"];
                Guid projectGuid = (Guid)relationData["ProjectID"];

                // A relation whose project is missing from the projects table throws
                // KeyNotFoundException here.
                Project project = this.allProjects[projectGuid];

                // A new User is built for every relation, so a user on several projects appears as
                // a separate object in each row. Assignments therefore attach only to the row of
                // their own project.
                User user = this.FindAndCreateUser(users, userGuid);

                result.Add(new ProjectUser(project, user));
            }

            // Sort result by project name - a - z order
            result.Sort((x, y) => x.Project.FileAs.CompareTo(y.Project.FileAs));

            this.dataSource = result.ToArray();
        }

        private User FindAndCreateUser(DataTable users, Guid userGuid)
        {
            // Filters the users table by ItemID with a DataTable filter expression; zero or
            // several matches throw DataException.
            DataRow[] filteredUsers = users.Select(string.Format("ItemID = '{0}'", userGuid));
            if (filteredUsers == null || filteredUsers.Length != 1)
            {
                throw new DataException("No user found");
            }

            return new User(filteredUsers[0]);
        }

        private void CreateAllProjects(DataTable projects)
        {
            // Duplicate project ItemGuids make Add throw.
            this.allProjects = new Dictionary<Guid, Project>(projects.Rows.Count);
            foreach (DataRow row in projects.Rows)
            {
                var project = new Project(row);
                this.allProjects.Add(project.ItemGuid, project);
            }
        }
    }
}
