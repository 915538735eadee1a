/*
 * A subtasks relation grid that keeps its saved layout under the "SubTasks" sub-key.
 */
namespace EFTask.Controls
{
    using jalsaRen.Core.GUI.Grid;

    public class SubTasksGrid : jalsaRenRelationDataGrid
    {
        public override string LayoutStorageSubKey => "SubTasks";

        public SubTasksGrid()
        {
        }
    }
}
