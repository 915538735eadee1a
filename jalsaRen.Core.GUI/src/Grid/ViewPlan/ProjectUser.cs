/*
 * Pairs one project with one user; each instance is one row of the project plan grid.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    public class ProjectUser
    {
        public Project Project { get; private set; }

        public User User { get; private set; }

        public ProjectUser(Project project, User user)
        {
            this.Project = project;
            this.User = user;
        }
    }
}
