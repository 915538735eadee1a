/*
 * A wizard page where the user picks the permission groups for one workflow flow and passes the
 * groups added and removed to the shared data store. Initialize fills groupsDatasource from the
 * connection's module permission groups. LoadFlow points the store at a flow and sets reloadItems,
 * so the next Load queries that flow's groups and checks the matching rows. The buttons, grid
 * edits and the space key all go through AddGroup and RemoveGroup. Save drops groups the flow
 * already had before writing both lists to the store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Controls;
using jalsaRen.Core.Extensions;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
	public class DiagramPermissionsIntoPage : WizardPage
	{
		/// <summary>
		/// Set by LoadFlow and cleared at the end of Load; while true, Load queries the server even
		/// if ToStateGroups is already set.
		/// </summary>
		private bool reloadItems;
		private jalsaRen.Core.GUI.Common.Lang.LangButton btnCheck;
		private jalsaRen.Core.GUI.Common.Lang.LangButton btnUncheck;
		private DevExpress.XtraGrid.GridControl grdGroups;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraLayout.LayoutControl LayoutControl;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem grdGroupsitem;
		private DevExpress.XtraLayout.LayoutControlItem btnUncheckitem;
		private DevExpress.XtraLayout.LayoutControlItem btnCheckitem;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		/// <summary>
		/// groupsToAdd and groupsToRemove collect the user's changes; groupsToPrevious holds the
		/// groups the flow had at the last server query, so Save can leave those out of the
		/// additions.
		/// </summary>
		private List<GroupItem> groupsToAdd = new List<GroupItem>();
		private List<GroupItem> groupsToRemove = new List<GroupItem>();
		private List<GroupItem> groupsToPrevious = new List<GroupItem>();

		/// <summary>
		/// One row per module permission group, bound to the grid; grid row handles are turned into
		/// indexes in this list through GetDataSourceRowIndex.
		/// </summary>
		private List<GroupsListBoxItem> groupsDatasource = new List<GroupsListBoxItem>();

		public DiagramPermissionsIntoPage()
		{
			this.InitializeComponent();
		}

		public override string HelpUrl => null;

		public override string PageName => "DiagramPermissionsIntoPage";

		public override string HeaderText => this.GetResourceString("DiagramPermissionsHeaderText");


		public override string WizardTitleText
		{
			get
			{
				return base.DataStore.WorkflowDiagram?.Name;
			}
		}
        public override string NextPage()
        {
            return "DiagramActionsBeforePage";
        }

		/// <summary>
		/// Does nothing when no diagram is loaded; flow.ChildState is dereferenced and must not be
		/// null, while ParentState may be null and is passed on as a null GUID.
		/// </summary>
		public void LoadFlow(FlowItem flow)
		{
			if (base.DataStore.WorkflowDiagram == null)
			{
				return;
			}
			base.DataStore.FlowItem = base.DataStore.WorkflowDiagram.GetFlowItem(flow.ParentState?.ItemGuid, flow.ChildState.ItemGuid);
			base.DataStore.ParentState = flow.ParentState;
			base.DataStore.ChildState = flow.ChildState;
			groupsToAdd.Clear();
			groupsToRemove.Clear();
			reloadItems = true;
		}

		/// <summary>
		/// Appends one row per group the connection returns; an empty result leaves the list
		/// unchanged.
		/// </summary>
		public override void Initialize()
		{
			OutlookItem[] modulePermissionsGroups = base.Connection.GetModulePermissionsGroups();
			if (!modulePermissionsGroups.IsEmpty())
			{
				foreach (OutlookItem item in modulePermissionsGroups)
				{
					groupsDatasource.Add(new GroupsListBoxItem(item));
				}
			}
			base.Initialize();
		}

		/// <summary>
		/// Returns early without a FlowItem, so the grid stays unbound until a flow is loaded.
		/// </summary>
		public override void Load()
		{
			if (base.DataStore.FlowItem == null)
			{
				return;
			}
			GroupItem[] groups = null;
			bool queried = false;
			// When nothing is cached or a new flow was loaded, all checks and the three lists are
			// reset and the groups are read from the server; otherwise the ToStateGroups written
			// by an earlier Save are checked again, on top of the current checks.
			if (base.DataStore.ToStateGroups == null || reloadItems)
			{
				ClearChecked();
				groupsToAdd.Clear();
				groupsToRemove.Clear();
				groupsToPrevious.Clear();
				queried = true;
				FlowItem flowItem = base.DataStore.FlowItem;
				groups = GetPermissionGroups(flowItem.ItemGuid);
			}
			else
			{
				groups = base.DataStore.ToStateGroups;
			}
			for (int i = 0; i < groups.Length; i++)
			{
				GroupItem group = groups[i];
				// Groups the server returns that are not in groupsDatasource are skipped without
				// being checked.
				GroupsListBoxItem groupsListBoxItem = groupsDatasource.Find((GroupsListBoxItem x) => x.Item.ItemGuid == group.ItemGuid);
				if (groupsListBoxItem != null)
				{
					// Entries are cleared before each server query, and only groups read from the
					// server are recorded here.
					if (queried)
					{
						groupsToPrevious.Add(groupsListBoxItem.Item);
					}
					groupsListBoxItem.Checked = true;
				}
			}
			grdGroups.DataSource = groupsDatasource;
			gridView1.RefreshData();
			reloadItems = false;
		}

		/// <summary>
		/// Wraps each related item in a GroupItem; a null reply becomes an empty array, so Load's
		/// loop runs zero times.
		/// </summary>
		private GroupItem[] GetPermissionGroups(Guid flowItemGuid)
		{
			OutlookItem[] relatedItems = base.Connection.GetRelatedItems(flowItemGuid, "Groups", "GROUP");
			if (relatedItems == null)
			{
				return new GroupItem[0];
			}
			GroupItem[] groups = new GroupItem[relatedItems.Length];
			int index = 0;
			foreach (OutlookItem item in relatedItems)
			{
				groups[index] = new GroupItem(item);
				index++;
			}
			return groups;
		}

		private void ClearChecked()
		{
			foreach (GroupsListBoxItem groupsDataSource in groupsDatasource)
			{
                groupsDataSource.Checked = false;
			}
		}

		/// <summary>
		/// Walks backward so that RemoveAt does not shift entries not yet visited. For example,
		/// groupsToAdd [A, C] with groupsToPrevious [A] gives ToStateGroups [C].
		/// </summary>
		public override void Save()
		{
			for (int num = groupsToAdd.Count - 1; num >= 0; num--)
			{
				GroupItem groupItem = groupsToAdd[num];
				if (groupsToPrevious.Contains(groupItem))
				{
					groupsToAdd.RemoveAt(num);
				}
			}
			base.DataStore.ToStateGroups = groupsToAdd.ToArray();
			base.DataStore.ToStateGroupsRemove = groupsToRemove.ToArray();
		}

		public override bool Validate()
		{
			return true;
		}


		private void btnCheck_Click(object sender, EventArgs e)
		{
			ChangeCheckedStateForAllGroups(newState: true);
		}

		private void btnUncheck_Click(object sender, EventArgs e)
		{
			ChangeCheckedStateForAllGroups(newState: false);
		}

		/// <summary>
		/// Updates the add and remove lists and each row's Checked flag, then refreshes the grid
		/// once at the end.
		/// </summary>
		private void ChangeCheckedStateForAllGroups(bool newState)
		{
			for (int i = 0; i < groupsDatasource.Count; i++)
			{
				if (newState)
				{
					AddGroup(i);
				}
				else
				{
					RemoveGroup(i);
				}
				groupsDatasource[i].Checked = newState;
			}
			gridView1.RefreshData();
		}

		private GroupItem GetGroupItem(int index)
		{
			return groupsDatasource[index].Item;
		}

		private void AddGroup(int index)
		{
			var useable_item = GetGroupItem(index);
			if (!groupsToAdd.Exists(x => x.ItemGuid == useable_item.ItemGuid))
				groupsToAdd.Add(useable_item);
			if (groupsToRemove.Contains(useable_item))
				groupsToRemove.Remove(useable_item);
		}

		private void RemoveGroup(int index)
		{
			var useable_item = GetGroupItem(index);
			if (!groupsToRemove.Contains(useable_item))
				groupsToRemove.Add(useable_item);
			if (groupsToAdd.Contains(useable_item))
				groupsToAdd.Remove(useable_item);
		}

		/// <summary>
		/// e.Index is used directly as an index into groupsDatasource.
		/// </summary>
		private void lstGroups_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (e.NewValue == CheckState.Checked)
			{
				AddGroup(e.Index);
			}
			else
			{
				RemoveGroup(e.Index);
			}
		}

		private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// The auto-filter row is excluded because its edits are filter input, not a group row;
			// the row handle is converted because the view sorts by GroupName, so handles need not
			// match list order.
			if (e.Column.FieldName == "Checked" && e.RowHandle != DevExpress.XtraGrid.GridControl.AutoFilterRowHandle)
			{
				if ((bool)e.Value)
				{
					AddGroup(gridView1.GetDataSourceRowIndex(e.RowHandle));
				}
				else
				{
					RemoveGroup(gridView1.GetDataSourceRowIndex(e.RowHandle));
				}
			}
		}

		private void grdGroups_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				// Each selected row's Checked flag is flipped, and the new value decides between
				// AddGroup and RemoveGroup; the grid is refreshed afterward so the checkbox column
				// shows the change.
				int[] selectedRows = gridView1.GetSelectedRows();
				if (selectedRows != null && selectedRows.Length != 0)
				{
					foreach (int rowHandle in selectedRows)
					{
						groupsDatasource[gridView1.GetDataSourceRowIndex(rowHandle)].Checked = !groupsDatasource[gridView1.GetDataSourceRowIndex(rowHandle)].Checked;
						if (groupsDatasource[gridView1.GetDataSourceRowIndex(rowHandle)].Checked)
						{
							AddGroup(gridView1.GetDataSourceRowIndex(rowHandle));
						}
						else
						{
							RemoveGroup(gridView1.GetDataSourceRowIndex(rowHandle));
						}
					}
				}
				gridView1.RefreshData();
			}
		}

		private void InitializeComponent()
		{
			this.btnCheck = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.grdGroups = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnUncheck = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.grdGroupsitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.btnUncheckitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.btnCheckitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			((ISupportInitialize)this.LayoutControl).BeginInit();
			this.LayoutControl.SuspendLayout();
			((ISupportInitialize)this.grdGroups).BeginInit();
			((ISupportInitialize)this.gridView1).BeginInit();
			((ISupportInitialize)this.layoutControlGroup1).BeginInit();
			((ISupportInitialize)this.grdGroupsitem).BeginInit();
			((ISupportInitialize)this.btnUncheckitem).BeginInit();
			((ISupportInitialize)this.btnCheckitem).BeginInit();
			((ISupportInitialize)this.emptySpaceItem2).BeginInit();
			this.SuspendLayout();
			// btnCheck
			this.btnCheck.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnCheck.Location = new System.Drawing.Point(2, 359);
			this.btnCheck.MinimumSize = new System.Drawing.Size(75, 23);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(86, 23);
			this.btnCheck.StyleController = this.LayoutControl;
			this.btnCheck.TabIndex = 2;
			this.btnCheck.Text = "CheckAll";
			this.btnCheck.Translate = "CheckAll";
			this.btnCheck.Click += new EventHandler(this.btnCheck_Click);
			// LayoutControl
			this.LayoutControl.Controls.Add(this.grdGroups);
			this.LayoutControl.Controls.Add(this.btnUncheck);
			this.LayoutControl.Controls.Add(this.btnCheck);
			this.LayoutControl.Dock = DockStyle.Fill;
			this.LayoutControl.Location = new System.Drawing.Point(0, 0);
			this.LayoutControl.Name = "LayoutControl";
			this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(623, 92, 650, 400);
			this.LayoutControl.Root = this.layoutControlGroup1;
			this.LayoutControl.Size = new System.Drawing.Size(576, 384);
			this.LayoutControl.TabIndex = 4;
			// grdGroups
			this.grdGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grdGroups.Location = new System.Drawing.Point(2, 18);
			this.grdGroups.MainView = this.gridView1;
			this.grdGroups.Name = "grdGroups";
			this.grdGroups.Size = new System.Drawing.Size(572, 331);
			this.grdGroups.TabIndex = 0;
			this.grdGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
			this.grdGroups.KeyUp += new KeyEventHandler(this.grdGroups_KeyUp);
			// gridView1
			this.gridView1.Columns.AddRange(new GridColumn[] { this.gridColumn1, this.gridColumn2 });
			this.gridView1.GridControl = this.grdGroups;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
			this.gridView1.OptionsFilter.AllowFilterEditor = false;
			this.gridView1.OptionsFilter.AllowMRUFilterList = false;
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsSelection.MultiSelect = true;
			this.gridView1.OptionsView.ShowAutoFilterRow = true;
			this.gridView1.OptionsView.ShowColumnHeaders = false;
			this.gridView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			this.gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.gridColumn2, DevExpress.Data.ColumnSortOrder.Ascending) });
			this.gridView1.CellValueChanged += new CellValueChangedEventHandler(this.gridView1_CellValueChanged);
			// gridColumn1
			this.gridColumn1.Caption = "gridColumn1";
			this.gridColumn1.FieldName = "Checked";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			this.gridColumn1.Width = 20;
			// gridColumn2
			this.gridColumn2.Caption = "gridColumn2";
			this.gridColumn2.FieldName = "GroupName";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			this.gridColumn2.Width = 338;
			// btnUncheck
			this.btnUncheck.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnUncheck.Location = new System.Drawing.Point(92, 359);
			this.btnUncheck.MinimumSize = new System.Drawing.Size(75, 23);
			this.btnUncheck.Name = "btnUncheck";
			this.btnUncheck.Size = new System.Drawing.Size(86, 23);
			this.btnUncheck.StyleController = this.LayoutControl;
			this.btnUncheck.TabIndex = 3;
			this.btnUncheck.Text = "UncheckAll";
			this.btnUncheck.Translate = "UncheckAll";
			this.btnUncheck.Click += new EventHandler(this.btnUncheck_Click);
			// layoutControlGroup1
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.grdGroupsitem, this.btnUncheckitem, this.btnCheckitem, this.emptySpaceItem2 });
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(576, 384);
			this.layoutControlGroup1.TextVisible = false;
			// grdGroupsitem
			this.grdGroupsitem.Control = this.grdGroups;
			this.grdGroupsitem.Location = new System.Drawing.Point(0, 0);
			this.grdGroupsitem.Name = "grdGroupsitem";
			this.grdGroupsitem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.grdGroupsitem.Size = new System.Drawing.Size(576, 357);
			this.grdGroupsitem.Text = "PromptSelectGroups";
			this.grdGroupsitem.TextLocation = DevExpress.Utils.Locations.Top;
			this.grdGroupsitem.TextSize = new System.Drawing.Size(97, 13);
			this.grdGroupsitem.Translate = "PromptSelectGroups";
			// btnUncheckitem
			this.btnUncheckitem.Control = this.btnUncheck;
			this.btnUncheckitem.Location = new System.Drawing.Point(90, 357);
			this.btnUncheckitem.Name = "btnUncheckitem";
			this.btnUncheckitem.Size = new System.Drawing.Size(90, 27);
			this.btnUncheckitem.TextSize = new System.Drawing.Size(0, 0);
			this.btnUncheckitem.TextVisible = false;
			// btnCheckitem
			this.btnCheckitem.Control = this.btnCheck;
			this.btnCheckitem.Location = new System.Drawing.Point(0, 357);
			this.btnCheckitem.Name = "btnCheckitem";
			this.btnCheckitem.Size = new System.Drawing.Size(90, 27);
			this.btnCheckitem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCheckitem.TextVisible = false;
			// emptySpaceItem2
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(180, 357);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(396, 27);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// DiagramPermissionsIntoPage
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.LayoutControl);
			this.Name = "DiagramPermissionsIntoPage";
			this.Size = new System.Drawing.Size(576, 384);
			((ISupportInitialize)this.LayoutControl).EndInit();
			this.LayoutControl.ResumeLayout(false);
			((ISupportInitialize)this.grdGroups).EndInit();
			((ISupportInitialize)this.gridView1).EndInit();
			((ISupportInitialize)this.layoutControlGroup1).EndInit();
			((ISupportInitialize)this.grdGroupsitem).EndInit();
			((ISupportInitialize)this.btnUncheckitem).EndInit();
			((ISupportInitialize)this.btnCheckitem).EndInit();
			((ISupportInitialize)this.emptySpaceItem2).EndInit();
			this.ResumeLayout(false);
		}
    }
}
