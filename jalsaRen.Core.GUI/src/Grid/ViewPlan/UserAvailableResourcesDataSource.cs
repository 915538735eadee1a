/*
 * Groups project assignment rows by user so a grid can ask which projects a user has hours on in a
 * given week. LoadData builds a project lookup, turns each assignment row into a workload and
 * appends it, with its project, to the user's list. Lookups then filter a user's list by week
 * number and year.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using jalsaRen.Core.Enums;

    public class UserAvailableResourcesDataSource
    {
        /// <summary>
        /// Workloads keyed by user GUID; never cleared, so calling LoadData again appends to the
        /// existing lists.
        /// </summary>
        private readonly Dictionary<Guid, List<ProjectWorkload>> data = new Dictionary<Guid, List<ProjectWorkload>>();

        public void LoadData(ProjectsResourcesPlanningType projectsResourcesPlanningType, DataTable projects, DataTable assignments)
        {
            Dictionary<Guid, Project> projectsDictionary = new Dictionary<Guid, Project>();

            // Create all projects
            foreach (DataRow row in projects.Rows)
            {
                var project = new Project(row);
                // Duplicate project ItemGuids make Add throw.
                projectsDictionary.Add(project.ItemGuid, project);
            }

            // Create assignments
            foreach (DataRow row in assignments.Rows)
            {
                Workload workload = new Workload(projectsResourcesPlanningType, row, "ProjectAssignments");
                Guid userItemGuid = (Guid)row["UserID"];
                Guid projectItemGuid = (Guid)row["ProjectID"];
                
                Project project;
                // Assignments to projects missing from the projects table are dropped.
                if (!projectsDictionary.TryGetValue(projectItemGuid, out project))
                {
                    continue;
                }

                var projectWorkload = new ProjectWorkload(project, workload);

                List<ProjectWorkload> userProjectWorkloads;
                if (!this.data.TryGetValue(userItemGuid, out userProjectWorkloads))
                {
                    userProjectWorkloads = new List<ProjectWorkload>();
                    this.data.Add(userItemGuid, userProjectWorkloads);
                }

                userProjectWorkloads.Add(projectWorkload);
            }
        }

        /// <summary>
        /// Returns null, not an empty list, for users without assignments.
        /// </summary>
        public List<ProjectWorkload> this[Guid userGuid]
        {
            get
            {
                List<ProjectWorkload> projectWorkloads;
                if (!this.data.TryGetValue(userGuid, out projectWorkloads))
                {
                    return null;
                }

                return projectWorkloads;
            }
        }

        /// <summary>
        /// Returns null for a user with no assignments at all, but an empty array when the user has
        /// assignments only in other weeks.
        /// </summary>
        public ProjectWorkload[] GetProjectWorkloads(Guid userGuid, WeekYear weekYear)
        {
            List<ProjectWorkload> projectWorkloads = this[userGuid];
            if (projectWorkloads == null)
            {
                return null;
            }

            return projectWorkloads.Where(x => x.Workload.Week.WeekNumber == weekYear.WeekNumber && x.Workload.Week.Year == weekYear.Year).ToArray();
        }

        public bool ContainsProjectWorkloads(Guid userGuid, WeekYear weekYear)
        {
            List<ProjectWorkload> projectWorkloads = this[userGuid];
            if (projectWorkloads == null)
            {
                return false;
            }

            return projectWorkloads.Any(x => x.Workload.Week.WeekNumber == weekYear.WeekNumber && x.Workload.Week.Year == weekYear.Year);
        }
    }
}
