/*
 * Provides the grid view for plan grids, where week columns are created on the fly beside fixed
 * item columns. Week columns have names made of two integers joined by an underscore. They are
 * left out of layout saving, forced visible after a layout is loaded, excluded from layout columns
 * and refused as drop targets. Before the attached grid control replaces its data source, the view
 * saves the top row, focused row and selected cells, and it restores them afterwards. Rebuilding
 * columns always raises OnColumnsCreated, which must have a subscriber.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid.ViewPlan;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid
{
  public class ViewPlanGridView : GridViewBase
  {
    private int lastFocusedRow;
    private int lastTopRowIndex;
    private GridCell[] lastSelectedCells;

    public event EventHandler OnColumnsCreated;

    public ViewPlanGridView()
    {
      this.IsOnlyVisibleColumnsMode = true;
      this.CheckPermissions = true;
    }

    /// <summary>
    /// Horizontal scroll range: with 1500 px of columns and a 1000 px panel, the view can scroll
    /// 500 px.
    /// </summary>
    public int MaxScrollWidth => this.ViewInfo.ViewRects.ColumnTotalWidth - this.ViewInfo.ViewRects.ColumnPanelWidth;

    public override void RecreateColumns(TableView tableView, int startVisibleIndex = 0, string[] columns = null, bool isServerMode = false)
    {
      base.RecreateColumns(tableView, startVisibleIndex, columns, isServerMode);
      // The base rebuild has already finished, so a missing subscriber throws only after the
      // columns exist.
      if (this.OnColumnsCreated == null)
        throw new InvalidOperationException("OnColumnsCreated event should be subscribed");
      this.OnColumnsCreated((object) this, (System.EventArgs) null);
    }

    protected internal override bool CanSerializeObject(GridColumn column) => !this.IsWeekYearColumn(column.FieldName);

    protected internal override bool CanDeserializeProperty(
      GridColumn column,
      PropertyDescriptor property)
    {
      return !this.IsWeekYearColumn(column.FieldName) && base.CanDeserializeProperty(column, property);
    }

    protected override void OnEndDeserializing(string restoredVersion)
    {
      base.OnEndDeserializing(restoredVersion);
      // Week columns skip property deserialization, so a saved hidden state cannot hide them; any
      // left hidden are made visible again.
      for (int index = this.Columns.Count - 1; index >= 0; --index)
      {
        GridColumn column = this.Columns[index];
        if (!column.Visible && this.IsWeekYearColumn(column.FieldName))
          column.Visible = true;
      }
    }

    protected internal bool IsWeekYearColumn(string columnName)
    {
      // "12_2024" splits into two integer parts and matches; "FileAs" (one part), "1_2_3" (three
      // parts) and "a_1" (non-numeric) do not.
      string[] strArray = columnName.Split('_');
      return strArray.Length == 2 && int.TryParse(strArray[0], out int _) && int.TryParse(strArray[1], out int _);
    }

    protected override void OnGridControlChanged(DevExpress.XtraGrid.GridControl prevControl)
    {
      // Only jalsaRenDataGrid controls raise the data-source events, so handlers move from the
      // previous control to the new one and other control types are ignored.
      jalsaRenDataGrid gridControl1 = this.GridControl as jalsaRenDataGrid;
      jalsaRenDataGrid gridControl2 = prevControl as jalsaRenDataGrid;
      if (gridControl1 != null)
      {
        gridControl1.BeforeDataSourceUpdated += new EventHandler(this.grid_BeforeDataSourceUpdated);
        gridControl1.AfterDataSourceUpdated += new EventHandler(this.grid_AfterDataSourceUpdated);
      }
      if (gridControl2 != null)
      {
        gridControl2.BeforeDataSourceUpdated -= new EventHandler(this.grid_BeforeDataSourceUpdated);
        gridControl2.AfterDataSourceUpdated -= new EventHandler(this.grid_AfterDataSourceUpdated);
      }
      base.OnGridControlChanged(prevControl);
    }

    private void grid_AfterDataSourceUpdated(object sender, System.EventArgs e)
    {
      try
      {
        // Batching the restore in BeginUpdate/EndUpdate avoids repeated repaints, and the finally
        // block ends the update even if restoring a selection throws.
        this.BeginUpdate();
        if (!this.lastSelectedCells.IsEmpty<GridCell>())
          Array.ForEach<GridCell>(this.lastSelectedCells, x => this.SelectCell(x));
        this.FocusedRowHandle = this.lastFocusedRow;
        this.TopRowIndex = this.lastTopRowIndex;
      }
      finally
      {
        this.EndUpdate();
      }
    }

    private void grid_BeforeDataSourceUpdated(object sender, System.EventArgs e)
    {
      // Captured before the data source is swapped, while the old row handles are still valid.
      this.lastTopRowIndex = this.TopRowIndex;
      this.lastFocusedRow = this.FocusedRowHandle;
      this.lastSelectedCells = this.GetSelectedCells();
    }

    protected override GridColumn[] GetLayoutColumns()
    {
      List<GridColumn> gridColumnList = new List<GridColumn>(this.Columns.Count);
      foreach (GridColumn column in (CollectionBase) this.Columns)
      {
        // Columns tagged as WeekColumn are dropped, so layouts hold only the fixed item columns.
        if (!(column.Tag is WeekColumn))
          gridColumnList.Add(column);
      }
      return gridColumnList.ToArray();
    }

    protected override bool IsDropColumnValid(int dropIndex)
    {
      GridColumn visibleColumn = this.VisibleColumns[dropIndex];
      // Columns may not be dropped onto a week column or onto ItemID.
      return !(visibleColumn.Tag is WeekColumn) && visibleColumn.FieldName != "ItemID";
    }

    protected override void UpdateVisualStyle()
    {
      base.UpdateVisualStyle();
      GridOptionsView optionsView = this.OptionsView;
      // Modern style shows the auto-filter row and Classic hides it; any other style throws
      // NotImplementedException.
      switch (this.ControlVisualStyle)
      {
        case ApplicationVisualStyle.Modern:
          optionsView.ShowAutoFilterRow = true;
          break;
        case ApplicationVisualStyle.Classic:
          optionsView.ShowAutoFilterRow = false;
          break;
        default:
          throw new NotImplementedException();
      }
    }
  }
}
