/*
 * Swaps in a custom filter editor control only when the view's default filter editor mode is
 * VisualAndText; in every other mode the base builder's control is used. The custom control copies
 * the criteria display style and the operand-menu and aggregate-editing options from the view,
 * proposes BeginsWith as the default operator for columns edited with a checked combo box, and
 * builds its condition tree from its own node model.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.FilterEditor;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Filtering;

namespace jalsaRen.Core.GUI.Grid.Filtering
{
  /// <summary>
  ///  Use this class for any Grid Control to allow for custom filtering according to specific needs for jalsaRen
  /// </summary>
  internal class jalsaRenFilterBuilder : FilterBuilder
  {
    public jalsaRenFilterBuilder(FilterColumnCollection columns, IDXMenuManager manager, UserLookAndFeel lookAndFeel, ColumnView view, FilterColumn fColumn)
      : base(columns, manager, lookAndFeel, view, fColumn)
    {
    }

    protected override IFilterControl CreateFilterControlCore()
    {

      // Any other DefaultFilterEditorView value returns the base control unchanged, so the custom
      // default operation and node model apply only in VisualAndText mode.
      if (Client.OptionsFilter.DefaultFilterEditorView != DevExpress.XtraEditors.FilterEditorViewMode.VisualAndText)
        return base.CreateFilterControlCore();

      // The new control starts without the view's settings, so the display style and both options
      // are read from Client here.
      return new jalsaRenGridFilterControl(Client.OptionsView.FilterCriteriaDisplayStyle)
              {
                UseMenuForOperandsAndOperators = Client.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators,
                AllowAggregateEditing = Client.OptionsFilter.FilterEditorAggregateEditing
              };
    }


    private class jalsaRenGridFilterControl : DevExpress.XtraGrid.FilterEditor.GridFilterControl, IDefaultFilterControl
    {
      public jalsaRenGridFilterControl(FilterCriteriaDisplayStyle style)
        : base(style)
      {
      }

      /// <summary>
      /// A property that is not a FilterColumn, or a column with any other editor, keeps the
      /// operation passed in. Only checked-combo columns get BeginsWith.
      /// </summary>
      public ClauseType GetDefaultOperationCore(IBoundProperty property, ClauseType operation)
      {
        FilterColumn filterColumn = property as FilterColumn;
        if (filterColumn != null && filterColumn.ColumnEditor is RepositoryItemCheckedComboBoxEdit)
          return ClauseType.BeginsWith;

        return operation;
      }

      /// <summary>
      /// Supplies its own tree node model so filter conditions are built with the jalsaRen model
      /// instead of the default one.
      /// </summary>
      protected override WinFilterTreeNodeModel CreateModel()
      {
        return new jalsaRenWinFilterTreeNodeModel(this);
      }
    }
  }
}
