/*
 * Column definition for the user plan grid; it adds no columns beyond the view's columns and the
 * week columns.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    public class UserPlanColumnDefinition : PlanColumnDefinition
    {
        protected override void AddAdditionalColumns()
        {
        }

        public override bool IsAdditionalColumn(string columnName)
        {
            return false;
        }
    }
}
