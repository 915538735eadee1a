/*
 * Shows workflow diagrams (items of the "Models" folder) in the left grid and, for the focused
 * diagram, its transitions (items of "Flows") in the right grid. LoadDiagrams refills the diagrams
 * list that EndInitUserInterface binds to the left grid, and each change of focus there calls
 * LoadStates, which rebuilds the flows list bound to the right grid in the constructor. Edit, New,
 * Copy, Delete and the toolbar actions open the NewWorkflow dialog or DiagramWizard, or delete
 * items through the connection, and then reload both lists. The list order of diagrams must match
 * the grid's data-source rows, because selection is resolved through data-source indexes, and
 * _newModelGuid carries the created GUID from CreateWorkflow to New.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using AdministrationPage;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Forms;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core;
using jalsaRen.Shared.WorkflowPermissions;
using jalsaRen.Core.WSDataInterface;

namespace WorkflowPage
{
    public partial class DiagramsPage : AdministrationPage.AdministrationPage
    {
        /// <summary>
        /// Set by CreateWorkflow to the ModelGUID from the NewWorkflow dialog, or to an empty
        /// string when the dialog is not confirmed; New reads it to find and focus the new diagram.
        /// </summary>
        private String _newModelGuid = "";       

        //---------------
        // Override-able properties
        //---------------
        public override String Name
        {
            get { return "Processes"; }
        }

        public override String GroupName
        {
            get
            {
                return "Workflow";
            }
        }

        public override AdminPageEditVisibilyEnum EditAbility
        {
            get { return AdminPageEditVisibilyEnum.NewinToolbar | AdminPageEditVisibilyEnum.Copy; }
        }

        /// <summary>
        /// ShowWizard returns at once when no diagram is selected; LoadStates afterwards rebuilds
        /// the right grid because the wizard may have changed the transitions.
        /// </summary>
        public override void Edit()
        {
            ShowWizard(DiagramWizardMode.dwmComplete, false, this.GetSelectedDiagram());
            this.LoadStates();
        }

        /// <summary>
        /// What gets deleted depends on which grid view has focus: the left one deletes a whole
        /// diagram, the right one opens the wizard for the focused transition.
        /// </summary>
        public override void Delete()
        {
            // The row handle is remembered before the reload so focus can go back to the same
            // position afterwards.
            int rowhandle = this.gridView1.FocusedRowHandle;
            if (this.gridView1.IsFocusedView)
            {
                this.DeleteWorkflow();
                this.LoadDiagrams();
                this.gridView1.RefreshData();
                // Focus stays at the same position, clamped to the last row; with 5 rows and row 4
                // deleted, 4 rows remain, 4 is not below 4, so row 3 gets focus.
                this.gridView1.FocusedRowHandle = rowhandle < this.gridView1.RowCount ? rowhandle : this.gridView1.RowCount - 1;
                this.LoadStates();
                this.gridView2.RefreshData();
            }
            if (this.gridView2.IsFocusedView)
            {
                // delete=true makes ShowWizard pass the focused transition to LoadSelectedFlow
                // with the delete flag set.
                this.ShowWizard(DiagramWizardMode.dwmDelete, true, this.GetSelectedDiagram());
                this.LoadStates();
            }
        }

        /// <summary>
        /// A diagram is created through the dialog; it is then looked up by the stored GUID so the
        /// wizard can open on it at once.
        /// </summary>
        public override void New()
        {
            if (this.CreateNewWorkflow())
            {
                WorkflowDiagram diagram = null;
                int rowIndex = 0;
                if (!String.IsNullOrEmpty(_newModelGuid))
                {
                    foreach (WorkflowDiagram d in this.diagrams)
                    {
                        if (d.ModelGuid == _newModelGuid)
                        {
                            diagram = d;
                            break;
                        }
                        // rowIndex counts positions in the diagrams list, which is the grid's data
                        // source, not its visible order.
                        rowIndex++;
                    }
                }
                if (diagram != null)
                {
                    // The grid sorts by Name, so a list position has to be turned into a row
                    // handle; with the list [B, A] and B new, index 0 maps to handle 1.
                    this.gridView1.FocusedRowHandle = this.gridView1.GetRowHandle(rowIndex);
                    this.ShowWizard(DiagramWizardMode.dwmComplete, false, diagram);
                    this.LoadStates();
                }
            }
        }

        /// <summary>
        /// Reloads and refreshes the left grid whatever the dialog result was, and returns true
        /// only when the dialog was confirmed.
        /// </summary>
        private bool CreateNewWorkflow()
        {
            bool returned = this.CreateWorkflow();
            this.LoadDiagrams();
            this.gridView1.RefreshData();
            return returned;
        }

        /// <summary>
        /// Fills a newly created workflow with copies of the focused diagram's content: its enum
        /// values (states), its flows with status GUIDs pointed at the copied values, links to the
        /// same groups, and copies of each flow's actions.
        /// </summary>
        public override void Copy()
        {
            // Maps each source enum value ID to the ID of its copy, so copied flows can refer to
            // the new states.
            Hashtable enumMap = new Hashtable();

            // The diagram is fetched again from "Models" by the hidden ModelGuid cell, not taken
            // from the diagrams list.
            object focusedModelGuid = this.gridView1.GetFocusedRowCellValue("ModelGuid");
            WorkflowDiagram diagram = focusedModelGuid != null ? this.GetWorkFlowDiagram(focusedModelGuid.ToString()) : null;
            if (diagram == null)
            {
                MessageBox.Show("Please select workflow diagram first", APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The dialog creates the empty target workflow; cancelling it ends the copy before
            // anything is written.
            NewWorkflow frmNewWorkflow = new NewWorkflow(this.AdministrationInterface.Connection);
            if (frmNewWorkflow.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }
            OutlookItem newWorkFlowItem = frmNewWorkflow.CreatedWorkFlowItem;
            if (newWorkFlowItem == null)
            {
                MessageBox.Show("New workflow item was not created", APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = Cursors.Default;
                return;
            }
            // The target diagram is looked up by the ItemID of the item the dialog created.
            WorkflowDiagram newDiagram = GetWorkFlowDiagram(newWorkFlowItem.ItemID.ToString());
            try
            {

                ItemRelations relations = new ItemRelations(this.AdministrationInterface.Connection, "Flows", "Groups");

                // Finds every enum value whose EnumType is the source diagram's enum item.
                OutlookItem[] enumValues = this.AdministrationInterface.Connection.SearchItems(String.Format("EnumType = '{0}'", diagram.EnumItem.ItemID), "EnumValues");
                if (enumValues != null && enumValues.Length > 0)
                {
                    foreach (OutlookItem ov in enumValues)
                    {
                        OutlookItem newEnumValue = new OutlookItem();
                        newEnumValue.ParentID = "EnumValues";
                        newEnumValue["ItemVersion"] = 1;
                        // Each copy gets version 1 and is attached to the target's enum type; its
                        // text, rank and FileAs fields come from the source.
                        newEnumValue["EnumType"] = newDiagram.EnumItem.ItemID;
                        newEnumValue["en"] = ov["en"];
                        newEnumValue["Rank"] = ov["Rank"];
                        newEnumValue["FileAs"] = ov["FileAs"];
                        newEnumValue["cs"] = ov["cs"];
                        enumMap.Add(ov.ItemID, newEnumValue.ItemID);
                        // On a failed save the copy stops, and items already saved stay in place.
                        if (!this.AdministrationInterface.Connection.SaveItem(newEnumValue))
                        {
                            MessageBox.Show("Error creating new enum values", APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                }

                OutlookItem[] items = diagram.FlowItems;
                if (items != null && items.Length > 0)
                {
                    foreach (OutlookItem item in items)
                    {
                        OutlookItem newFlowItem = new OutlookItem();
                        newFlowItem.ParentID = "Flows";
                        newFlowItem["ItemVersion"] = 1;
                        // A status GUID is copied only when it has a mapped copy; when it is null
                        // or unmapped the field stays unset, and a flow without ParentStatusGUID
                        // later shows as "<initial>" in LoadStates.
                        if ((item["ChildStatusGUID"] != null) && enumMap.ContainsKey(item["ChildStatusGUID"].ToString()))
                            newFlowItem["ChildStatusGUID"] = enumMap[item["ChildStatusGUID"].ToString()];
                        if ((item["ParentStatusGUID"] != null) && enumMap.ContainsKey(item["ParentStatusGUID"].ToString()))
                            newFlowItem["ParentStatusGUID"] = enumMap[item["ParentStatusGUID"].ToString()];
                        newFlowItem["ModelGUID"] = newDiagram.ModelGuid;
                        newFlowItem["RoundTrip"] = item["RoundTrip"];
                        newFlowItem["FileAs"] = item["FileAs"];

                        if (!AdministrationInterface.Connection.SaveItem(newFlowItem))
                        {
                            MessageBox.Show("Error creating new enum values", APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Cursor = Cursors.Default;
                            return;
                        }

                        // Groups are not duplicated: each group linked to the source flow under
                        // GENERAL is also linked to the new flow.
                        OutlookItem[] groups = this.AdministrationInterface.Connection.GetRelatedItems(item, "Groups", "GENERAL");
                        if (groups != null && groups.Length > 0)
                        {
                            foreach (OutlookItem group in groups)
                            {
                                relations.CreateRelation(group.ItemID, newFlowItem.ItemID, "GENERAL", "Groups", "Flows");
                            }
                        }


                        // Actions are duplicated, and each copy is related to the new flow under
                        // WORKFLOWACTION after it has been saved.
                        OutlookItem[] actions = this.AdministrationInterface.Connection.GetRelatedItems(item, "Actions", "WORKFLOWACTION");
                        if (actions != null && actions.Length > 0)
                        {
                            foreach (OutlookItem action in actions)
                            {
                                OutlookItem newAction = new OutlookItem();
                                newAction.ParentID = "Actions";
                                newAction["ItemVersion"] = 1;
                                newAction["ObjectTypeID"] = action["ObjectTypeID"];
                                newAction["Xml"] = action["Xml"];
                                newAction["FileAs"] = action["FileAs"];
                                if (!AdministrationInterface.Connection.SaveItem(newAction))
                                {
                                    MessageBox.Show("Error copying actions for this workflow", APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                                relations.CreateRelation(newFlowItem.ItemID, newAction.ItemID, "WORKFLOWACTION", "Flows", "Actions");
                            }
                        }

                    }
                    this.LoadDiagrams();
                    this.gridView1.RefreshData();
                }

            }
            finally
            {
                // Resets the cursor on every exit from the try block, including the early returns.
                this.Cursor = Cursors.Default;
            }
        }

        private DevExpress.XtraGrid.GridControl gridWorkflowDiagrams;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private Container components;

        /// <summary>
        /// Returned by GetToolbar; its ButtonClick is wired in the constructor.
        /// </summary>
        private DiagramsListToolbar DiagramsListToolbar = new DiagramsListToolbar();

        private DevExpress.XtraGrid.GridControl grdStates;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        /// <summary>
        /// Data source of the left grid; GetSelectedDiagram indexes this list by data-source row
        /// index.
        /// </summary>
        private List<WorkflowDiagram> diagrams = new List<WorkflowDiagram>();
        private List<FlowState> parentStates = new List<FlowState>();   // stavy, ze kterych se da vychazet ve workflow
        private List<FlowState> childStates = new List<FlowState>();    // cilove stavy ve workflow
        /// <summary>
        /// The same list instance stays bound to grdStates, so it is cleared and refilled in place,
        /// never replaced.
        /// </summary>
        private List<FlowStateItem> flows = new List<FlowStateItem>();  // prechody ve workflow
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;

        //---------------------------------

        public DiagramsPage()
        {
            InitializeComponent();
            // In the designer the toolbar handler and the grid binding are skipped.
            if (DesignMode)
            {
                return;
            }

            this.DiagramsListToolbar.ButtonClick += new AdministrationToolbar.ButtonClickEvent(DiagramsListToolbar_ButtonClick);
            // The flows list is bound here, while the diagrams list is bound only in
            // EndInitUserInterface.
            grdStates.DataSource = flows;
        }

        /// <summary>
        /// Flows are not loaded here; they are filled when a row in the left grid gets focus.
        /// </summary>
        public override void LoadPage() // loads only the title of diagrams and a hidden GUID
        {
            LoadDiagrams();
        }

        /// <summary>
        /// Appends the transitions of one model to flows without clearing it, so the caller must
        /// clear the list first.
        /// </summary>
        private void LoadStates(String modelGuid)
        {
            OutlookItem[] states = AdministrationInterface.Connection.SearchItems(string.Format("ModelGUID='{0}'", modelGuid), "Flows");
            if (states != null && states.Length > 0)
            {
                foreach (OutlookItem state in states)
                {
                    // Flows without a child status are left out of the grid.
                    if (state["ChildStatusGUID"] != null)
                    {
                        OutlookItem[] parentState = null;
                        if (state["ParentStatusGUID"] != null)
                        {
                            // The parent state is looked up only when the flow names one; a flow
                            // with no parent stays null here.
                            parentState = AdministrationInterface.Connection.SearchItems(string.Format("ItemGUID='{0}'", state["ParentStatusGUID"]), "EnumValues");
                        }
                        OutlookItem[] childState = AdministrationInterface.Connection.SearchItems(string.Format("ItemGUID='{0}'", state["ChildStatusGUID"]), "EnumValues");
                        FlowStateItem fsi = new FlowStateItem(state);
                        // Names come from the "en" field of the first matching enum value; a
                        // missing parent shows "<initial>" and a missing child shows an empty
                        // string, while the item references stay null.
                        fsi.Parent = parentState != null && parentState.Length > 0 ? parentState[0]["en"] as string : "<initial>";
                        fsi.Child = childState != null && childState.Length > 0 ? childState[0]["en"] as string : string.Empty;
                        fsi.ParentItem = ((parentState == null) || (parentState.Length == 0)) ? null : parentState[0];
                        fsi.ChildItem = ((childState == null) || (childState.Length == 0)) ? null : childState[0];
                        flows.Add(fsi);
                    }
                }
            }
        }

        /// <summary>
        /// Binds the list that LoadDiagrams fills in place.
        /// </summary>
        public override void EndInitUserInterface()
        {
            gridWorkflowDiagrams.DataSource = diagrams;
        }

        /// <summary>
        /// Returns a diagram for the first "Models" item with that ItemGUID, or null when none is
        /// found.
        /// </summary>
        private WorkflowDiagram GetWorkFlowDiagram(string modelGuid)
        {
            OutlookItem[] models = this.AdministrationInterface.Connection.SearchItems(String.Format("ItemGUID='{0}'", modelGuid), "Models");
            if (models == null || models.Length == 0)
                return null;
            return new WorkflowDiagram(AdministrationInterface, models[0]);
        }

        /// <summary>
        /// Clears and refills the same list instance, so the grid binding stays valid; callers
        /// refresh gridView1 themselves.
        /// </summary>
        private void LoadDiagrams()
        {
            this.diagrams.Clear();
            // Only the ItemGUID and EnumTypeGUID fields are requested for every model.
            OutlookItem[] modelItems = AdministrationInterface.Connection.SearchItems(new string[] { "ItemGUID", "EnumTypeGUID" }, null, "Models");

            // With no models the list is left empty.
            if (modelItems.Length < 1)
                return;
            foreach (OutlookItem modelItem in modelItems)
            {
                WorkflowDiagram diagram = new WorkflowDiagram(AdministrationInterface, modelItem);
                diagrams.Add(diagram);
            }
        }

        private void WorkflowPage_Load(object sender, EventArgs e)
        {
        }

        public override AdministrationToolbar GetToolbar()
        {
            return DiagramsListToolbar;
        }

        /// <summary>
        /// Unknown actions are ignored; unlike New, "Create" does not open the wizard afterwards,
        /// and neither "Create" nor "Delete" reloads the right grid.
        /// </summary>
        private void DiagramsListToolbar_ButtonClick(string Action)
        {
            switch (Action)
            {
                case "Open":
                    this.ShowWizard(DiagramWizardMode.dwmComplete, false, this.GetSelectedDiagram());
                    break;
                case "Create":
                    CreateWorkflow();
                    this.gridView1.RefreshData();
                    break;
                case "Delete":
                    DeleteWorkflow();
                    this.gridView1.RefreshData();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any dialog result other than OK returns false and clears _newModelGuid; exceptions are
        /// reported through ErrorForm and not rethrown.
        /// </summary>
        private bool CreateWorkflow()
        {
            bool returning = false;
            try
            {
                NewWorkflow newWorkflow = new NewWorkflow(AdministrationInterface.Connection);
                if (newWorkflow.ShowDialog(this) == DialogResult.OK)
                {
                    returning = true;
                    _newModelGuid = newWorkflow.ModelGUID;
                }
                else
                {
                    returning = false;
                    _newModelGuid = String.Empty;
                }
                LoadDiagrams();
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot create new workflow!", ex);
            }
            return returning;
        }

        /// <summary>
        /// The focused row handle is turned into a data-source index, which matches positions in
        /// the diagrams list; any index outside the list gives null.
        /// </summary>
        private WorkflowDiagram GetSelectedDiagram()
        {
            int index = this.gridView1.GetDataSourceRowIndex(this.gridView1.FocusedRowHandle);
            if (index < 0 || index >= diagrams.Count)
                return null;
            return diagrams[index];
        }
        
        /// <summary>
        /// Reports whether history refers to any enum value of the given enum type; DeleteWorkflow
        /// passes the model's EnumTypeGUID.
        /// </summary>
        private bool ExistStateInHistory(String workflowID)
        {
            OutlookItem[] enumValues = AdministrationInterface.Connection.SearchItems(String.Format("EnumType='{0}'", workflowID), "EnumValues");
            // Without enum values there is nothing to find, so history is not queried.
            if (enumValues == null || enumValues.Length == 0)
            {
                return false;
            }
            else
            {
                StringBuilder strb = new StringBuilder();
                foreach (OutlookItem ov in enumValues)
                {
                    strb.Append(String.Format("'{0}',", ov.ItemID));
                }
                // Drops the trailing comma; for IDs a and b the text becomes "'a','b'".
                strb.Remove(strb.Length - 1, 1);
                // A history record counts when either its parent or its child status is one of the
                // values.
                OutlookItem[] historyItems = AdministrationInterface.Connection.GetHistory(String.Format("ParentStatusGUID in ({0}) or ChildStatusGUID in({0})", strb.ToString()));
                return historyItems != null && historyItems.Length > 0;
            }
        }

        /// <summary>
        /// Deletion is refused while history uses any of the diagram's states; otherwise it
        /// removes, in order, each flow's actions, the flow, the model, its enum values and its
        /// enum type, then reloads the list.
        /// </summary>
        private void DeleteWorkflow()
        {
            try
            {

                if (this.GetSelectedDiagram() == null)
                    return;

                WorkflowDiagram diagram = this.GetSelectedDiagram();
                if (diagram == null)
                    return;

                if (ExistStateInHistory((diagram.ModelItem["EnumTypeGUID"]).ToString()))
                {
                    MessageBox.Show("Cannot remove workflow diagram because it is in use", APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Any answer other than Yes cancels the delete.
                if (MessageBox.Show(String.Format("Are you sure you want to delete workflow diagram '{0}'?", diagram.Name), "jalsaRen Administration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                OutlookItem[] actions = null;
                OutlookItem[] items = diagram.FlowItems;
                if (items != null && items.Length > 0)
                {
                    foreach (OutlookItem item in items)
                    {
                        actions = AdministrationInterface.Connection.GetRelatedItems(item, "Actions", "WORKFLOWACTION");
                        if (actions != null && actions.Length > 0)
                        {
                            foreach (OutlookItem action in actions)
                            {
                                AdministrationInterface.Connection.DeleteItem(action.ItemID, "Actions");
                            }
                        }
                        AdministrationInterface.Connection.DeleteItem(item.ItemID, "Flows");
                    }
                }
                AdministrationInterface.Connection.DeleteItem(diagram.ModelItem.ItemID, "Models");

                OutlookItem[] stateItems = diagram.StateItems;
                if (stateItems != null && stateItems.Length > 0)
                {
                    foreach (OutlookItem item in stateItems)
                    {
                        AdministrationInterface.Connection.DeleteItem(item.ItemID, "EnumValues");
                    }
                }
                AdministrationInterface.Connection.DeleteItem(diagram.EnumItem.ItemID, "EnumTypes");

                this.LoadDiagrams();
            }
            catch (Exception ex)
            {
                // Items deleted before an exception stay deleted; the error is only reported.
                ErrorForm.DumpException(null, "Cannot delete the workflow!", ex);
            }
        }

        /// <summary>
        /// Selects the diagram's node in the content tree, opens the wizard modally and then calls
        /// NotifyReload on the diagram; a null diagram does nothing.
        /// </summary>
        private void ShowWizard(DiagramWizardMode wizardMode, bool delete, WorkflowDiagram selectedDiagram)
        {

            try
            {
                WorkflowDiagram item = selectedDiagram;
                if (item == null)
                    return;

                AdministrationInterface.ContentTree.SelectedNode = item.Node;

                DiagramWizard wizard = new DiagramWizard(AdministrationInterface.Connection, item, wizardMode);
                // The FlowItemID column is hidden; when no transition is focused the wizard opens
                // with no flow preloaded.
                string flowItemID = gridView2.GetFocusedRowCellValue("FlowItemID") as string;
                if (!string.IsNullOrEmpty(flowItemID))
                {
                    foreach (FlowStateItem fsi in flows)
                    {
                        if (fsi.FlowItemID == flowItemID)
                        {
                            // dwmEditFlow hands the flow to the permissions page, and every other
                            // mode loads it as the selected flow together with the delete flag.
                            if (wizardMode != DiagramWizardMode.dwmEditFlow)
                                wizard.LoadSelectedFlow(fsi, delete);
                            else
                                wizard.LoadFlowForPermissionsPage(fsi);
                            break;
                        }
                    }
                }
                wizard.ShowDialog(AdministrationInterface.ContentTree.Parent);
                item.NotifyReload();
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot show the wizard!", ex);
            }
        }

        /// <summary>
        /// Enter in the diagrams grid works like Edit.
        /// </summary>
        private void gridWorkflowDiagrams_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.Edit();
            }
        }

        /// <summary>
        /// Each change of focus rebuilds the transitions grid for the newly focused diagram.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            this.LoadStates();
        }

        private void LoadStates()
        {
            // Cleared first, because LoadStates(modelGuid) only appends.
            this.flows.Clear();
            if (this.gridView1.RowCount > 0)
            {
                // Runs only when the left grid has rows, so the focused ModelGuid cell is read
                // only then.
                this.LoadStates(this.gridView1.GetFocusedRowCellValue("ModelGuid").ToString());
                this.gridView2.RefreshData();
            }
        }

        private void splitContainerControl1_SplitterMoved(object sender, EventArgs e)
        {

            // The position is stored on each move and read back in InitUserInterface.
            AdministrationPage.RegistryUtility.CreateRegistryValue("WorkflowSplitterPosition", splitContainerControl1.SplitterPosition);
        }

        public override void InitUserInterface()
        {

            Object workflowSplitterPosition = AdministrationPage.RegistryUtility.ReadRegistryValue("WorkflowSplitterPosition");
            if (workflowSplitterPosition != null)
            {
                // The stored value is cast straight to int.
                splitContainerControl1.SplitterPosition = (int)workflowSplitterPosition;
            }
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            this.Edit();
        }

        private void grdStates_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // dwmEditFlow mode makes ShowWizard use LoadFlowForPermissionsPage for the focused
            // transition.
            this.ShowWizard(DiagramWizardMode.dwmEditFlow, false, this.GetSelectedDiagram());      // active only when I doubleclick on the FLOW - the state item
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components is disposed only when disposing and non-null, then the base class
                // finishes.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a split container with the diagrams grid (sorted by Name) on the left and the
        /// transitions grid (sorted by Parent, then Child) on the right, and wires the grid and
        /// splitter events; the ModelGuid and FlowItemID columns are not set visible, but the code
        /// reads them by field name.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridWorkflowDiagrams = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.grdStates = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflowDiagrams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // gridWorkflowDiagrams
            // 
            this.gridWorkflowDiagrams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWorkflowDiagrams.EmbeddedNavigator.Name = "";
            this.gridWorkflowDiagrams.Location = new System.Drawing.Point(0, 0);
            this.gridWorkflowDiagrams.MainView = this.gridView1;
            this.gridWorkflowDiagrams.Name = "gridWorkflowDiagrams";
            this.gridWorkflowDiagrams.Size = new System.Drawing.Size(207, 344);
            this.gridWorkflowDiagrams.TabIndex = 0;
            this.gridWorkflowDiagrams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridWorkflowDiagrams.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridWorkflowDiagrams_KeyUp);
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView1.GridControl = this.gridWorkflowDiagrams;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.InvertSelection = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowVertLines = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Workflow diagrams";
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "gridColumn2";
            this.gridColumn2.FieldName = "ModelGuid";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitContainerControl1.Panel1.Controls.Add(this.gridWorkflowDiagrams);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitContainerControl1.Panel2.Controls.Add(this.grdStates);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(456, 344);
            this.splitContainerControl1.SplitterPosition = 207;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            this.splitContainerControl1.SplitterMoved += new System.EventHandler(this.splitContainerControl1_SplitterMoved);
            // 
            // grdStates
            // 
            this.grdStates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdStates.EmbeddedNavigator.Name = "";
            this.grdStates.Location = new System.Drawing.Point(0, 0);
            this.grdStates.MainView = this.gridView2;
            this.grdStates.Name = "grdStates";
            this.grdStates.Size = new System.Drawing.Size(243, 344);
            this.grdStates.TabIndex = 0;
            this.grdStates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            this.grdStates.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grdStates_MouseDoubleClick);
            // 
            // gridView2
            // 
            this.gridView2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5});
            this.gridView2.GridControl = this.grdStates;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsMenu.EnableColumnMenu = false;
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn3, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn4, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Parent Status";
            this.gridColumn3.FieldName = "Parent";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Child Status";
            this.gridColumn4.FieldName = "Child";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 1;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "gridColumn5";
            this.gridColumn5.FieldName = "FlowItemID";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // DiagramsPage
            // 
            this.Controls.Add(this.splitContainerControl1);
            this.Size = new System.Drawing.Size(456, 344);
            this.Load += new System.EventHandler(this.WorkflowPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflowDiagrams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
