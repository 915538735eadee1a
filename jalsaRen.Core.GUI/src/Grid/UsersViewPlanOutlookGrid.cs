/*
 * Shows users as rows of a plan grid, with weekly work-commitment cells that can be edited and
 * absence cells that are highlighted. When the grid asks for data, it loads commitments, users and
 * absences from the item store into a new UserVirtualList and subscribes to that list's create,
 * update and remove events. Those handlers write each change back to the item store. The base grid
 * drives the other overrides, which fix the user columns, gate cell editing by permission, and
 * colour absence cells and give them tooltips.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Grid.ViewPlan;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Properties;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.ComponentModel;

namespace jalsaRen.Core.GUI.Grid
{
  /// <summary>
  /// Uses a UserPlanColumnDefinition as its column definition, and reads the grid's current data
  /// source as a UserVirtualList.
  /// </summary>
  public class UsersViewPlanOutlookGrid : ViewPlanGridBase
  {
    protected readonly UserPlanColumnDefinition columnDefinition = new UserPlanColumnDefinition();
    private System.ComponentModel.IContainer components;

    protected internal override PlanColumnDefinition ColumnDefinition => this.columnDefinition;

    protected UserVirtualList DataSource => this.dataGrid.DataSource as UserVirtualList;

    /// <summary>Specifies view type.</summary>
    public override FolderViewType FolderViewType => FolderViewType.ResourcePlan;

    /// <summary>ViewPlanGridPanel constructor</summary>
    public UsersViewPlanOutlookGrid() => this.InitializeComponent();

    /// <summary>
    /// Call when corresponding grid view MainTableView is changed.
    /// </summary>
    /// <param name="tableView">TableView.</param>
    protected override void OnUpdateMainTableView(TableView tableView)
    {
      // The same four names become both the visible and the database columns, so a saved table
      // view cannot add or drop any of them.
      string[] columnNames = new string[4]
      {
        "ItemID",
        "FileAs",
        "Active",
        "IsSystem"
      };
      tableView.VisibleColumns = columnNames;
      tableView.DatabaseColumns = columnNames;
      // Every column is pinned to the left. ItemID requires FileAs to be present, and FileAs
      // cannot be moved, hidden or offered in the customization form.
      foreach (string name in tableView.GetAllColumnNames(null))
      {
        TableColumn column = tableView.GetColumn(name);
        column.Fixed = "Left";
        string columnName = column.ColumnName;
        if (!(columnName == "ItemID"))
        {
          if (columnName == "FileAs")
          {
            column.AllowMove = column.AllowShowHide = false;
            column.ShowInCustomizationForm = false;
          }
        }
        else
          column.RequiredColumns.Add(new RequiredColumn("FileAs"));
      }
    }

    protected override GridColumn CreateGridColumn(TableColumn columnDefinition, GridViewColumnsBuilder columnsBuilder, int lastVisibleColumnIndex) => null;

    protected override void dataGrid_ProvideData(object sender, DataLoadEventArgs e)
    {
      // All three tables come from one provider built from the current column definition; absences
      // are limited to the current week-year boundaries.
      ViewPlanDataProvider dataProvider = new ViewPlanDataProvider(this.ItemStore, this.GetColumnsDefinition());
      System.Data.DataTable workCommitments = dataProvider.LoadWorkCommitments();
      System.Data.DataTable allUsers = dataProvider.LoadAllUsers(this.MainTableView);
      System.Data.DataTable userAbsences = dataProvider.LoadUserAbsences(this.GetWeekYearBoundaries());
      UserVirtualList dataSource = new UserVirtualList(this.columnDefinition, this.PermissionsManager.UserGuid);
      // Handlers are attached to the new list before it is loaded and passed back in e.DataSource,
      // so grid edits reach the item store.
      dataSource.OnWorkCommitmentCreated += new OnWorkloadChanged(this.dataSource_OnWorkCommitmentCreated);
      dataSource.OnWorkCommitmentRemoved += new OnWorkloadChanged(this.dataSource_OnWorkCommitmentRemoved);
      dataSource.OnWorkCommitmentUpdated += new OnWorkloadChanged(this.dataSource_OnWorkCommitmentUpdated);
      dataSource.LoadData(this.globalSettingsManager.ProjectsResourcesPlanningType, allUsers, workCommitments, userAbsences, null);
      e.DataSource = (object) dataSource;
    }

    private void dataSource_OnWorkCommitmentUpdated(WorkloadChangeEventArgs e)
    {
      Workload workload = e.Workload;
      // An update needs the stored item to exist already: a missing item throws StoreException
      // instead of creating one, and only the hours field is rewritten.
      OutlookItem outlookItem = this.ItemStore.LoadItem(workload.ItemGuid, "WorkCommitments");
      if (outlookItem == null)
        throw new Exceptions.StoreException(string.Format("WorkCommitment with ItemId '{0}' doesn't exist", workload.ItemGuid));
      outlookItem["WorkCommitment"] = workload.Hours;
      this.ItemStore.SaveItem(outlookItem);
    }

    private void dataSource_OnWorkCommitmentRemoved(WorkloadChangeEventArgs e)
    {
      Workload workload = e.Workload;
      // Deleting with relations also drops the link to the user that the create handler saves.
      this.ItemStore.DeleteItemWithRelations(workload.ItemGuid, "WorkCommitments");
    }

    private void dataSource_OnWorkCommitmentCreated(WorkloadChangeEventArgs e)
    {
      Workload workload = e.Workload;
      // A new commitment stores week number, year and hours, and is then linked to the user row's
      // item through a WORK_COMMITMENT relation owned by the current user.
      OutlookItem outlookItem = new OutlookItem(workload.ItemGuid, "WorkCommitments", 0);
      outlookItem["WeekNumber"] = workload.Week.WeekNumber;
      outlookItem["Year"] = workload.Week.Year;
      outlookItem["WorkCommitment"] = workload.Hours;
      this.ItemStore.SaveItem(outlookItem);
      new UniqueRelation(workload.ItemGuid, e.UserItemGuid, "WorkCommitments", "Users", this.PermissionsManager.UserGuid, "WORK_COMMITMENT").SaveRelation(this.ItemStore, new Guid?(), new DateTimeOffset?());
    }

    protected override void OnShowingEditor(CancelEventArgs e)
    {
      // Focused row handles are mapped to data-source indices, because grid row handles differ
      // from list positions once rows are sorted or filtered.
      int dataSourceRowIndex = this.gridView.GetDataSourceRowIndex(this.gridView.FocusedRowHandle);
      string fieldName = this.gridView.FocusedColumn.FieldName;
      Workload commitmentOfUser = this.DataSource.GetWorkCommitmentOfUser(dataSourceRowIndex, fieldName);
      // Any focused column not edited by a spin editor throws before the permission check runs; a
      // failed permission check only cancels the editor.
      if (!(this.gridView.FocusedColumn.ColumnEdit is RepositoryItemSpinEdit))
        throw new InvalidOperationException("Invalid repository item");
      if (!this.CheckWorkloadPermission(commitmentOfUser, "WorkCommitments"))
        e.Cancel = true;
    }

    protected virtual void gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
    {
      // Skips header or group handles (negative values), non week-year columns and every cell
      // whose type is not Absence; only absence cells get the absence colour with black text.
      if (e.Column.ColumnHandle < 0 || e.RowHandle < 0 || !this.DataSource.IsWeekYearColumn(e.Column.FieldName) || this.DataSource.GetCellType(this.gridView.GetDataSourceRowIndex(e.RowHandle), e.Column.ColumnHandle) != CellTypeEnum.Absence)
        return;
      e.Appearance.BackColor = this.userAbsenceColor;
      e.Appearance.ForeColor = System.Drawing.Color.Black;
    }

    /// <summary>
    /// Tooltips appear only on absence cells; the text is built from the absences found for that
    /// row and column field name.
    /// </summary>
    public override bool CanShowToolTip(int rowHandle, GridColumn column) => this.DataSource.IsWeekYearColumn(column.FieldName) && this.DataSource.GetCellType(this.gridView.GetDataSourceRowIndex(rowHandle), column.ColumnHandle) == CellTypeEnum.Absence;

    public override string GetToolTipString(int rowHandle, GridColumn column) => this.CreateToolTipAbsences(this.DataSource.GetCellAbsences(this.gridView.GetDataSourceRowIndex(rowHandle), column.FieldName));

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Hooks the row-cell style handler, so absence colouring starts as soon as the constructor
    /// runs.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (System.ComponentModel.IContainer) new System.ComponentModel.Container();
      this.gridView.RowCellStyle += new RowCellStyleEventHandler(this.gridView_RowCellStyle);
    }
  }
}
