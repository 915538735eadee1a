using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Defines a behavior for data grids that can provide tooltip information for particular cells.
    /// </summary>
    public interface IGridToolTipProvider
    {
        /// <summary>
        /// Determines whether a tooltip can be shown within specified cell.
        /// </summary>
        /// <param name="rowHandle">Row handle.</param>
        /// <param name="column">Column.</param>
        /// <returns>Retrurns True if a tooltip can be shown within specified cell. Otherwise, False.</returns>
        bool CanShowToolTip(int rowHandle, GridColumn column);

        /// <summary>
        /// Gets the tooltip text to show e.g. <see cref="GetToolTipString"/> returned text when <see cref="DevExpress.XtraGrid.Views.Grid.GridControl.ToolTip"/> is displayed.
        /// </summary>
        /// <param name="rowHandle">Row handle.</param>
        /// <param name="column">Column.</param>
        /// <returns>Returns tooltip text.</returns>
        string GetToolTipString(int rowHandle, GridColumn column);
    }
}
