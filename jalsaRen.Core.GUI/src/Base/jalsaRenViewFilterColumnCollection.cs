/*
 * Filter-editor column list that leaves out any grid column whose field name is ItemID and keeps
 * the base rules for every other column.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.FilterEditor;
using DevExpress.XtraGrid.Views.Base;

namespace jalsaRen.Core.GUI.Base
{
  public class jalsaRenViewFilterColumnCollection : ViewFilterColumnCollection
  {
    public jalsaRenViewFilterColumnCollection(ColumnView view)
      : base(view)
    {
    }

    protected override bool IsValidForFilter(GridColumn gridColumn) => !(gridColumn.FieldName == "ItemID") && base.IsValidForFilter(gridColumn);
  }
}
