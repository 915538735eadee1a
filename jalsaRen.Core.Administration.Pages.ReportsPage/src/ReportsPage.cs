/*
 * Lists active reports in a grid with their category, description, file name and the permission
 * groups linked to them, and opens a dialog to create or edit a report or deletes one after
 * confirmation. Rows are built from three store queries: groups by GUID, report-to-group
 * relations, and the report items themselves. When the GroupName column is ungrouped each report
 * gets one row with its group names joined, and when it is grouped each report gets one row per
 * group. The skipReload flag keeps the StartGrouping handler from rebuilding rows during loads,
 * edits and disposal, and groupsAsText records which row layout is current.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.WebService;
using DevExpress.XtraGrid.Views.Grid;

namespace jalsaRen.Core.Administration.Pages.ReportsPage
{
	/// <summary>
	/// Administration reports page.
	/// </summary>
	public class ReportsPage : AdministrationPageBase
	{
		/// <summary>
		/// True when rows hold joined group names (one row per report), false when there is one row
		/// per report and group pair.
		/// </summary>
		private bool groupsAsText;
		/// <summary>
		/// While true, gridView1_StartGrouping updates the caption but does not rebuild rows.
		/// </summary>
		private bool skipReload;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.PanelControl pnlMain;
		private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl grdReports;
		private jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView gridView;
		private ReportsDataset reportsDataset1;

		#region Grid Columns

		private GridColumn colReportName;
		private GridColumn colGroupName;
		private GridColumn colDescription;
		private GridColumn colItemID;
		private GridColumn colCategory;
		private GridColumn colFileName;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ReportsPage()
		{
			InitializeComponent();
		}

		#region IAdministrationPage Members

		public override int Index
		{
			get { return 4; }
		}

		public override AdministrationPage.AdminPageEditAbilityEnum EditAbility
		{
			get { return AdministrationPage.AdminPageEditAbilityEnum.New | AdministrationPage.AdminPageEditAbilityEnum.Edit | AdministrationPage.AdminPageEditAbilityEnum.Delete; }
		}

		public override void InitUserInterface()
		{
			grdReports.DataSource = null;
		}

		public override void LoadPage()
		{
			// Neither this method nor LoadReports clears skipReload; it stays true until
			// EndInitUserInterface or ReloadReports resets it.
			skipReload = true;
			LoadReports(false);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Example: a report linked to groups "Sales" and "Admin" gives one row with "Admin, Sales"
		/// when isGrouped is false, and two rows, one per group, when it is true. A report without
		/// relations gets one row with an empty group name in both layouts. Relations to groups
		/// missing from the groups dictionary add nothing.
		/// </summary>
		private void LoadReports(bool isGrouped)
		{
			skipReload = true;
			this.reportsDataset1.Reports.Clear();

			var enumerationsManager = new EnumerationsManager(AdministrationInterface.ItemStore, true);
			var groupsDictionary = this.GetGroups();
			var reportItems = AdministrationInterface.ItemStore.SearchItems("Active = 1", "Reports");
			var reportsGroupsDictionary = this.GetReportsToGroupsDictionary();

			if (reportItems != null && reportItems.Length != 0)
			{
				foreach (var report in reportItems)
				{
					if (!isGrouped)
					{
						// Sorted by FileAs so the joined text is alphabetical; two groups with the
						// same FileAs appear once.
						var fileAs = new SortedList<string, OutlookItem>();
						var groups = new System.Text.StringBuilder();
						List<Guid> groupItemGuids = null;

						if (reportsGroupsDictionary.TryGetValue(report.ItemGuid, out groupItemGuids))
						{
							foreach (var groupItemGuid in groupItemGuids)
							{
								OutlookItem groupItem;
								if (groupsDictionary.TryGetValue(groupItemGuid, out groupItem))
								{
									fileAs[groupItem.FileAs] = groupItem;
								}
							}

							foreach (var pair in fileAs)
							{
								groups.Append(pair.Key + ", ");
							}
							if (groups.Length > 0)
							{
								// Drops the trailing ", " left after the last name.
								groups.Remove(groups.Length - 2, 2);
							}
						}

						reportsDataset1.Reports.AddReportsRow(report.GetString("FileAs"), groups.ToString(), report["Description"] as string, report.ItemGuid, this.GetCategoryForReport(enumerationsManager, report), report.GetString("Name"));
					}
					else
					{
						List<Guid> groupItemGuids = null;

						if (reportsGroupsDictionary.TryGetValue(report.ItemGuid, out groupItemGuids))
						{
							foreach (var groupItemGuid in groupItemGuids)
							{
								OutlookItem groupItem;
								if (groupsDictionary.TryGetValue(groupItemGuid, out groupItem))
								{
									reportsDataset1.Reports.AddReportsRow(report.GetString("FileAs"), groupItem.GetString("FileAs"), report["Description"] as string, report.ItemGuid, this.GetCategoryForReport(enumerationsManager, report), report.GetString("Name"));
								}
							}
						}
						else
						{
							reportsDataset1.Reports.AddReportsRow(report.GetString("FileAs"), string.Empty, report["Description"] as string, report.ItemGuid, this.GetCategoryForReport(enumerationsManager, report), report.GetString("Name"));
						}
					}
				}
			}

			// Records the layout just built so gridView1_StartGrouping can tell whether a rebuild
			// is needed.
			groupsAsText = !isGrouped;
		}

		private Dictionary<Guid, OutlookItem> GetGroups()
		{
			var groupItems = AdministrationInterface.ItemStore.GetModulePermissionsGroups();

			// Returns null rather than an empty dictionary when the store returns no groups.
			if (groupItems.IsEmpty())
				return null;

			var result = new Dictionary<Guid, OutlookItem>(groupItems.Length);
			foreach (var groupItem in groupItems)
				result.Add(groupItem.ItemGuid, groupItem);

			return result;
		}

		/// <summary>
		/// Maps each report GUID (ItemGUID1) to its group GUIDs (ItemGUID2), taken from relation
		/// rows between the Reports and Groups object types with RelationTypeID 2. An empty result
		/// means every report's TryGetValue fails, so the report gets rows without groups.
		/// </summary>
		private Dictionary<Guid, List<Guid>> GetReportsToGroupsDictionary()
		{
			var reportsObjectTypeParameter = new DbQueryParameter("@ReportsObjectTypeID", ObjectTypeItem.ObjectTypeId(AdministrationInterface.ItemStore, "Reports"));
			var groupsObjectTypeParameter = new DbQueryParameter("@GroupsObjectTypeID", ObjectTypeItem.ObjectTypeId(AdministrationInterface.ItemStore, "Groups"));

			var parameters = new[] { reportsObjectTypeParameter, groupsObjectTypeParameter };
			var items = AdministrationInterface.ItemStore.SearchItems("ObjectTypeID1 = @ReportsObjectTypeID AND ObjectTypeID2 = @GroupsObjectTypeID AND RelationTypeID = 2", "Relations", parameters);

			if (items.IsEmpty())
				return new Dictionary<Guid, List<Guid>>();

			var result = new Dictionary<Guid, List<Guid>>(items.Length);
			foreach (var item in items)
			{
				var item1 = (Guid)item["ItemGUID1"];
				var item2 = (Guid)item["ItemGUID2"];
				if (result.ContainsKey(item1))
				{
					result[item1].Add(item2);
				}
				else
				{
					result.Add(item1, new List<Guid>(new[] { item2 }));
				}
			}
			return result;
		}

		private bool IsGroupNameGroupped
		{
			// A negative GroupIndex means the column is not grouped.
			get { return gridView.Columns["GroupName"].GroupIndex >= 0; }
		}

		private void UpdateGroupColumnName()
		{
			gridView.Columns["GroupName"].Caption = this.IsGroupNameGroupped ? this.GetResourceString("Group") : this.GetResourceString("GroupName");
		}

		private string GetCategoryForReport(EnumerationsManager enumerationsManager, OutlookItem reportItem)
		{
			// A report with no category shows an empty category.
			var categoryGuid = reportItem.GetGuid("Category");
			if (categoryGuid == null)
				return string.Empty;

			return enumerationsManager.GetEnumValue(categoryGuid.Value, "ReportCategory");
		}

		private void ReloadReports()
		{
			// Wrapping the refill in BeginDataUpdate and EndDataUpdate applies it to the view as
			// one change. The finally block clears skipReload even if loading throws.
			gridView.BeginDataUpdate();
			try
			{
				// The state keeper is keyed by the ItemID field and is saved before the rows are
				// replaced and restored after, so it can be matched to the new rows.
				var gridUserStateKeeper = new GenericGridUserStateKeeper<Guid>(this.gridView, colItemID.FieldName);
				gridUserStateKeeper.SaveGridUserState();
				// The current grouping of GroupName chooses the row layout.
				LoadReports(IsGroupNameGroupped);
				this.UpdateGroupColumnName();
				gridUserStateKeeper.RestoreGridUserState();
			}
			finally
			{
				gridView.EndDataUpdate();
				skipReload = false;
			}
		}

		#endregion

		public override void EndInitUserInterface()
		{
			skipReload = true;
			// skipReload is held while the data source is set and refreshed, so grouping events
			// raised here do not rebuild the rows.
			grdReports.DataSource = new IndexedDataView(reportsDataset1.GetDataTable(), colItemID.FieldName);
			gridView.RefreshData();
			skipReload = false;
		}

		public override void OnNew()
		{
			this.ShowReportDetail();
		}

		public override void OnEdit()
		{
			// Keeps grouping events from rebuilding rows while the detail dialog is open.
			skipReload = true;
			try
			{
				var focusedItem = gridView.FocusedItemGuid;
				if (focusedItem != null)
				{
					var itemToEdit = AdministrationInterface.ItemStore.LoadItem(focusedItem.Value, "Reports");
					if (itemToEdit != null)
					{
						this.ShowReportDetail(itemToEdit);
					}
				}
			}
			finally
			{
				skipReload = false;
			}
		}

		public override void OnDelete()
		{
			// A negative focused row handle means no data row is focused, for example when a group
			// row has focus.
			if (gridView.FocusedRowHandle >= 0)
			{
				if (MessageBoxHelper.Ask(this.GetResourceString("PromptDeleteReport"), this, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
					return;

				var selectedId = gridView.FocusedItemGuid;
				if (selectedId != null)
				{
					AdministrationInterface.ItemStore.DeleteItem(selectedId.Value, "Reports");
					this.ReloadReports();
				}
			}
		}

		/// <summary>
		/// A null item opens the dialog for a new report. Rows are reloaded only when the dialog
		/// returns OK.
		/// </summary>
		private void ShowReportDetail(OutlookItem reportItem = null)
		{
			try
			{
				var newReportDialog = new NewReportDialog(AdministrationInterface, reportItem);
				if (newReportDialog.ShowDialog() == DialogResult.OK)
				{
					this.ReloadReports();
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		#region Event Handlers

		/// <summary>
		/// The caption is updated on every grouping change. Example: when groupsAsText is true and
		/// the user groups by GroupName, !IsGroupNameGroupped is false, the layouts differ, and
		/// ReloadReports rebuilds the rows with one row per group.
		/// </summary>
		private void gridView1_StartGrouping(object sender, EventArgs e)
		{
			UpdateGroupColumnName();

			if (skipReload)
				return;

			if (groupsAsText == !IsGroupNameGroupped)
				return;

			this.ReloadReports();
		}

		private void gridView1_KeyDown(object sender, KeyEventArgs e)
		{
			// Delete removes the focused report, and Return edits it.
			if (e.KeyCode == Keys.Delete)
			{
				OnDelete();
			}
			else
			if (e.KeyCode == Keys.Return)
			{
				OnEdit();
			}
		}

		private void grdReports_DoubleClick(object sender, EventArgs e)
		{
			OnEdit();
		}

		#endregion Event Handlers

		#region Dispose and InitializeComponent

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// Setting the flag before base disposal keeps grouping events raised during teardown
			// from reloading rows.
			skipReload = true;
			base.Dispose(disposing);
		}

		/// <summary>
		/// With GroupCount 1 and Category first in SortInfo, the view starts grouped by Category
		/// and sorted by report name within each category.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlMain = new DevExpress.XtraEditors.PanelControl();
			this.grdReports = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridControl();
			this.gridView = new jalsaRen.Core.Administration.AdministrationPage.Controls.PageGridView();
			this.colCategory = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colReportName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colItemID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFileName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.reportsDataset1 = new ReportsDataset();
			((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdReports)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.reportsDataset1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlMain.Controls.Add(this.grdReports);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(418, 362);
			this.pnlMain.TabIndex = 0;
			// 
			// grdReports
			// 
			this.grdReports.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdReports.Location = new System.Drawing.Point(0, 0);
			this.grdReports.MainView = this.gridView;
			this.grdReports.Name = "grdReports";
			this.grdReports.Size = new System.Drawing.Size(418, 362);
			this.grdReports.TabIndex = 0;
			this.grdReports.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			this.grdReports.RowDoubleClick += new System.EventHandler(this.grdReports_DoubleClick);
			// 
			// gridView
			// 
			this.gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCategory,
            this.colGroupName,
            this.colReportName,
            this.colDescription,
            this.colItemID,
            this.colFileName});
			this.gridView.GridControl = this.grdReports;
			this.gridView.GroupCount = 1;
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.Editable = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableFooterMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.Parent = this;
			this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCategory, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colReportName, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView.StartGrouping += new EventHandler(this.gridView1_StartGrouping);
			this.gridView.KeyDown += new KeyEventHandler(this.gridView1_KeyDown);
			// 
			// colCategory
			// 
			this.colCategory.Caption = "Category";
			this.colCategory.FieldName = "Category";
			this.colCategory.Name = "colCategory";
			this.colCategory.Visible = true;
			this.colCategory.VisibleIndex = 0;
			// 
			// colGroupName
			// 
			this.colGroupName.Caption = "GroupName";
			this.colGroupName.FieldName = "GroupName";
			this.colGroupName.Name = "colGroupName";
			this.colGroupName.OptionsColumn.AllowEdit = false;
			this.colGroupName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.colGroupName.Visible = true;
			this.colGroupName.VisibleIndex = 0;
			// 
			// colReportName
			// 
			this.colReportName.Caption = "ReportName";
			this.colReportName.FieldName = "ReportName";
			this.colReportName.Name = "colReportName";
			this.colReportName.OptionsColumn.AllowEdit = false;
			this.colReportName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.colReportName.Visible = true;
			this.colReportName.VisibleIndex = 1;
			// 
			// colDescription
			// 
			this.colDescription.Caption = "Description";
			this.colDescription.FieldName = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.OptionsColumn.AllowEdit = false;
			this.colDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.colDescription.Visible = true;
			this.colDescription.VisibleIndex = 2;
			// 
			// colItemID
			// 
			this.colItemID.Caption = "ItemID";
			this.colItemID.FieldName = "ItemID";
			this.colItemID.Name = "colItemID";
			this.colItemID.OptionsColumn.AllowEdit = false;
			// 
			// colFileName
			// 
			this.colFileName.Caption = "FileName";
			this.colFileName.FieldName = "FileName";
			this.colFileName.Name = "colFileName";
			this.colFileName.Visible = true;
			this.colFileName.VisibleIndex = 3;
			// 
			// reportsDataset1
			// 
			this.reportsDataset1.DataSetName = "ReportsDataset";
			this.reportsDataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// ReportsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlMain);
			this.Name = "ReportsPage";
			this.Size = new System.Drawing.Size(418, 362);
			((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdReports)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.reportsDataset1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
