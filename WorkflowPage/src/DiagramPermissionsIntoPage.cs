/*
 * A wizard page where the user checks the role groups that are allowed to move a flow into its
 * target state. Init reads every group with IsRole=1 into groupsDatasource, the list bound to the
 * grid. Load checks the rows related to the stored "FlowItem", or those listed in a stored
 * "ToStateGroups" array. Each check or uncheck, whether from a cell edit, the Space key or the
 * Check All and Uncheck All buttons, moves the group between the pending groupsToAdd and
 * groupsToRemove lists. Save stores these lists as "ToStateGroups" and "ToStateGroupsRemove".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace WorkflowPage
{
	public partial class DiagramPermissionsIntoPage : Wizard.WizardPage
	{
		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.SimpleButton btnCheck;
		private DevExpress.XtraEditors.SimpleButton btnUncheck;

		/// <summary>
		/// These lists hold the same OutlookItem references as groupsDatasource, so Contains and
		/// Remove find entries by reference. groupsToPrevious holds the groups already related to
		/// the flow when they were last queried.
		/// </summary>
		List<OutlookItem> groupsToAdd = new List<OutlookItem>();
		List<OutlookItem> groupsToRemove = new List<OutlookItem>();
		List<OutlookItem> groupsToPrevious = new List<OutlookItem>();
        List<GroupsListBoxItem> groupsDatasource = new List<GroupsListBoxItem>();

		/// <summary>
		/// When set by LoadFlow, the next Load queries the server even if "ToStateGroups" is
		/// already stored.
		/// </summary>
		private bool reloadItems = false;

		/// <summary>
		/// The designer must have this constructor
		/// </summary>
		public DiagramPermissionsIntoPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		///		Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public override string PageName
		{
			get { return "DiagramPermissionsIntoPage"; }
		}



		public override string HeaderText
		{
			get { return "Permissions to change into this state"; }
		}

		public override string WizardTitleText
		{
			get
			{
				if (!DataStore.Contains("WorkflowDiagram")) { return null; }
				return ((WorkflowDiagram)DataStore["WorkflowDiagram"]).Name;
			}
		}

		public override string NextPage()
		{
			return "DiagramActionsBeforePage";
		}

		/// <summary>
		/// This points the page at another flow by storing its flow item, parent and child. A null
		/// ParentItem means the initial state and is looked up with a null parent id.
		/// </summary>
		public void LoadFlow(FlowStateItem flow)
		{
			if (!DataStore.Contains("WorkflowDiagram")) { return; }
			WorkflowDiagram diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;

			AddToStore("FlowItem", 
				diagram.GetFlowItem(flow.ParentItem==null ? null:flow.ParentItem.ItemID, flow.ChildItem.ItemID));
			AddToStore("ParentState", flow.ParentItem);
			AddToStore("ChildState", flow.ChildItem);
			groupsToAdd.Clear();
			groupsToRemove.Clear();

			reloadItems = true;
		}

        public override void Init()
        {
            
            AdministrationPage.jalsaRenWSManagementStore conn = Connection;
            OutlookItem[] groupItems = conn.SearchItems(new string[] { "ItemGUID", "FileAs" }, "IsRole=1", "Groups");

            // If no groups are found, the method returns before the clear, so an earlier list
            // stays in place.
            if (groupItems == null || groupItems.Length < 1) { return; }

            groupsDatasource.Clear();
            foreach (OutlookItem item in groupItems)
            {

                groupsDatasource.Add(new GroupsListBoxItem(item));
            }
        }

		#region Wizard members

		public override void Load()
		{
			// flow items

			if (!DataStore.ContainsKey("FlowItem")) { return; }

			OutlookItem[] selItems = null;
			bool queried = false;
			// The related groups are queried on the first visit, after LoadFlow, or after the
			// parent page removed "ToStateGroups". Only a queried result is recorded as previous.
			// A stored array is applied on top of the existing checks without clearing them.
			if (!DataStore.ContainsKey("ToStateGroups") || reloadItems)
			{
				ClearChecked();
				groupsToAdd.Clear();
				groupsToRemove.Clear();
				groupsToPrevious.Clear();
				queried = true;
				OutlookItem flowItem = (OutlookItem)DataStore["FlowItem"];
				selItems = Connection.GetRelatedItems(flowItem, "Groups", "GENERAL");
			}
			else
			{
				selItems = (OutlookItem[])DataStore["ToStateGroups"];
			}

			foreach (OutlookItem itemSel in selItems)
			{
				for (int i = 0; i < groupsDatasource.Count; i++)
				{
                    if (groupsDatasource[i].Item.ItemID == itemSel.ItemID)
					{
						if (queried)
						{
							groupsToPrevious.Add(groupsDatasource[i].Item);
						}
						groupsDatasource[i].Checked = true;
					}
				}
			}
            grdGroups.DataSource = groupsDatasource;
            gridView1.RefreshData();
            reloadItems = false;
		}

		private void ClearChecked()
		{
			foreach (GroupsListBoxItem item in groupsDatasource)
			{
				item.Checked = false;
			}
		}

		/// <summary>
		/// This walks backwards so RemoveAt does not shift indexes still to be visited. Groups that
		/// were already related are dropped, so only new relations are stored. For example, with
		/// previous {A} and pending adds {A, B}, "ToStateGroups" becomes {B}.
		/// </summary>
		public override void Save()
		{
			for (int i = groupsToAdd.Count - 1; i >= 0; i--)
			{
				OutlookItem curItem = groupsToAdd[i];
				if (groupsToPrevious.Contains(curItem))
				{
					groupsToAdd.RemoveAt(i);
				}
			}

			AddToStore("ToStateGroups", groupsToAdd.ToArray());
			AddToStore("ToStateGroupsRemove", groupsToRemove.ToArray());
		}

		public override bool Validate()
		{
			return true;
		}
		#endregion

		/// <summary>
		/// Every group goes into groupsToAdd, even ones already related, and Save filters those out
		/// later.
		/// </summary>
		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < groupsDatasource.Count; i++)
			{
				AddGroup(i);
				groupsDatasource[i].Checked = true;
			}
            gridView1.RefreshData();
		}

		private void btnUncheck_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < groupsDatasource.Count; i++)
			{
				RemoveGroup(i);
				groupsDatasource[i].Checked = false;
			}
            gridView1.RefreshData();
		}

		private OutlookItem GetOutlookItem(int index)
		{
			return groupsDatasource[index].Item;
		}

		/// <summary>
		/// The duplicate check compares ItemID, while the removal from groupsToRemove compares the
		/// reference.
		/// </summary>
		private void AddGroup(int index)
		{
			OutlookItem outItem = GetOutlookItem(index);
			bool alreadyOn = false;
			foreach (OutlookItem existingItem in groupsToAdd)
			{
				if (existingItem.ItemID == outItem.ItemID)
				{
					alreadyOn = true;
				}
			}

			if (!alreadyOn)
			{
				groupsToAdd.Add(outItem);
			}
			groupsToRemove.Remove(outItem);
		}

		private void RemoveGroup(int index)
		{
			OutlookItem outItem = GetOutlookItem(index);
			if (!groupsToRemove.Contains(outItem))
			{
				groupsToRemove.Add(outItem);
			}
			groupsToAdd.Remove(outItem);
		}

		private void lstGroups_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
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
            // The grid is sorted and may be filtered, so row handles are turned into data-source
            // indexes. Edits in the auto-filter row are ignored.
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
            // Space toggles every selected row, because multi-select is on. For example, a checked
            // row and an unchecked row swap states, and each is added or removed to match.
            if (e.KeyCode == Keys.Space)
            {                
                int[] selectedRows = gridView1.GetSelectedRows();
                if(selectedRows!= null && selectedRows.Length > 0)
                {
                    foreach (int selectedRow in selectedRows)
                    {
                        groupsDatasource[gridView1.GetDataSourceRowIndex(selectedRow)].Checked =
                            !groupsDatasource[gridView1.GetDataSourceRowIndex(selectedRow)].Checked;

                        if (groupsDatasource[gridView1.GetDataSourceRowIndex(selectedRow)].Checked)
                        {
                            AddGroup(gridView1.GetDataSourceRowIndex(selectedRow));
                        }
                        else
                        {
                            RemoveGroup(gridView1.GetDataSourceRowIndex(selectedRow));
                        }
                    }
                }
                gridView1.RefreshData();
            }
        }

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


	}

    /// <summary>
    /// This is one grid row. GroupName and ToString both show the group's "FileAs" value, which the
    /// grid sorts on.
    /// </summary>
    public class GroupsListBoxItem
    {
        public OutlookItem Item;

        private bool _checked = false;

        public GroupsListBoxItem(OutlookItem item)
        {
            Item = item;
        }

        public string GroupName
        {
            get { return ToString(); }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        public override string ToString()
        {
            return Item["FileAs"] as string;
        }

    }
}
