/*
 * Column definition for the project plan grid; it adds a single user name column and reports only
 * that column as additional.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    public class ProjectPlanColumnDefinition : PlanColumnDefinition
    {
        protected override void AddAdditionalColumns()
        {
            this.AddColumn(new UserColumn());
        }

        public override bool IsAdditionalColumn(string columnName)
        {
            return columnName == UserColumn.DefaultColumnName;
        }
    }
}
