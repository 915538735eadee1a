/*
 * Pairs a project with one workload entry of a user, as collected by
 * UserAvailableResourcesDataSource.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    public class ProjectWorkload
    {
        public Project Project { get; private set; }

        public Workload Workload { get; private set; }

        public ProjectWorkload(Project project, Workload workload)
        {
            this.Project = project;
            this.Workload = workload;
        }
    }
}
