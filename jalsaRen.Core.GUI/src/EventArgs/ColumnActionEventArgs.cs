/*
 * Pairs a DevExpress grid column with the action applied to it; both are fixed at construction.
 */
using DevExpress.XtraGrid.Columns;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class ColumnActionEventArgs : System.EventArgs
	{
		public ColumnAction Action { get; private set; }
		public GridColumn Column { get; private set; }

		public ColumnActionEventArgs(GridColumn column, ColumnAction action)
		{
			Column = column;
			Action = action;
		}
	}
}
