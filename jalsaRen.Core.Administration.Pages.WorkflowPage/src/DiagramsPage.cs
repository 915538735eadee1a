/*
 * Lists the editable workflow models in the left grid and the flows (parent and child state pairs)
 * of the focused model in the right grid, and sends ribbon and page commands to a DiagramWizard, a
 * NewWorkflow dialog or calls on the item store. The two lists, diagrams and flows, are the grid
 * data sources and are refilled in place: LoadDiagrams rebuilds diagrams from the Models table,
 * and LoadStates rebuilds flows for whichever diagram row has focus. The diagrams grid is bound
 * only in EndInitUserInterface, after InitUserInterface has unbound it and cleared the list. Most
 * commands finish with LoadStates or ReloadDiagrams so the grids match the store, and
 * RefreshButtons sets which commands are enabled from the focused row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Administration.AdministrationPage;
using MessageBoxHelper = jalsaRen.Core.Administration.AdministrationPage.MessageBoxHelper;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <inheritdoc />
    public partial class DiagramsPage : jalsaRen.Core.Administration.AdministrationPage.AdministrationPageBase
    {
        /// <summary>
        /// Set by CreateWorkflow to the wizard's ModelGuid when the dialog returns OK and reset to
        /// null otherwise; OnNew uses it to find and focus the new model after the reload.
        /// </summary>
        private Guid? newModelGuid;
        /// <summary>
        /// Data source of the diagrams grid once EndInitUserInterface binds it. The list is changed
        /// in place, so a list index equals a data-source row index, which GetSelectedDiagram
        /// relies on.
        /// </summary>
        private readonly List<WorkflowDiagram> diagrams = new List<WorkflowDiagram>();
        /// <summary>
        /// Bound to the states grid once in the constructor and never replaced; LoadStates only
        /// clears and refills it.
        /// </summary>
        private readonly List<FlowItem> flows = new List<FlowItem>();
        /// <summary>
        /// Returned by GetContextualRibbonControl; the constructor wires its buttons, and
        /// RefreshButtons enables or disables them.
        /// </summary>
        private readonly DiagramsRibbonControl diagramsRibbonControl = new DiagramsRibbonControl();

        /// <inheritdoc />
        public DiagramsPage()
        {
            InitializeComponent();

            // At design time the constructor stops after building the controls, with no binding or
            // handlers.
            if (DesignMode)
                return;

            // Bound once here; later refreshes change only the list's contents, wrapped in
            // BeginDataUpdate and EndDataUpdate.
            grdStates.DataSource = flows;

            // Only the flow and states buttons are wired here; new, edit, delete and copy arrive
            // through the On* overrides.
            diagramsRibbonControl.ModifyBarButtonItem.ItemClick += ModifyBarButtonItem_ItemClick;
            diagramsRibbonControl.RemoveBarButtonItem.ItemClick += RemoveBarButtonItem_ItemClick;
            diagramsRibbonControl.StatesBarButtonItem.ItemClick += StatesBarButtonItem_ItemClick;

            diagramsRibbonControl.NewFlowUsingExistingStateBarButtonItem.ItemClick += NewFlowUsingExistingStateBarButtonItem_ItemClick;
        }

        /// <summary>
        /// Opens the wizard in new-flow mode only when exactly one diagram row is selected; the
        /// flows are reloaded in every case so flows saved by the wizard appear.
        /// </summary>
        private void NewFlowUsingExistingStateBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (grvWorkflowDiagrams.SelectedRowsCount == 1)
            {
                ShowWizard(DiagramWizardMode.dwmNewFlow, delete: false, GetSelectedDiagram());
            }

            LoadStates();
        }

        /// <summary>
        /// Same pattern as the new-flow button, but opens the wizard on the diagram's states.
        /// </summary>
        private void StatesBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (grvWorkflowDiagrams.SelectedRowsCount == 1)
            {
                ShowWizard(DiagramWizardMode.dwmDiagramStates, delete: false, GetSelectedDiagram());
            }

            LoadStates();
        }

        /// <summary>
        /// Acts only while the states view has focus, so the focused flow row is the one meant;
        /// delete set to true is handed on to LoadSelectedFlow inside ShowWizard.
        /// </summary>
        private void RemoveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (grvStates.IsFocusedView)
            {
                ShowWizard(DiagramWizardMode.dwmDelete, true, GetSelectedDiagram(), SelectedFlowGuid);
            }

            LoadStates();
        }

        /// <summary>
        /// Edit-flow mode makes ShowWizard call LoadFlowForPermissionsPage instead of
        /// LoadSelectedFlow for the focused flow.
        /// </summary>
        private void ModifyBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (grvStates.IsFocusedView)
            {
                ShowWizard(DiagramWizardMode.dwmEditFlow, false, GetSelectedDiagram(), SelectedFlowGuid);
            }

            LoadStates();
        }

        /// <inheritdoc />
        public override int Index => 2;

        /// <inheritdoc />
        public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit | AdminPageEditAbilityEnum.Delete | AdminPageEditAbilityEnum.Copy;

        /// <inheritdoc />
        public override void LoadPage()
        {
            // Fills only the diagrams list; the flows follow through FocusedRowChanged or an
            // explicit LoadStates.
            LoadDiagrams();
        }

        /// <inheritdoc />
        public override void OnEdit()
        {
            // Also reached by the Enter key and by a double-click on a diagram row; opens the
            // diagram properties for exactly one selected row.
            if (grvWorkflowDiagrams.SelectedRowsCount == 1)
            {
                ShowWizard(DiagramWizardMode.dwmDiagramProperties, delete: false, GetSelectedDiagram());
            }

            LoadStates();
        }

        /// <inheritdoc />
        public override void OnDelete()
        {
            // When DeleteWorkflow returns false (no diagram, a system or parentless diagram, or
            // the user said no), the method stops without reloading flows. After a delete, focus
            // moves to row handle 0, the top visible row.
            if (grvWorkflowDiagrams.SelectedRowsCount == 1)
            {
                if (!DeleteWorkflow())
                    return;

                grvWorkflowDiagrams.FocusedRowHandle = 0;
            }

            LoadStates();
        }

        /// <inheritdoc />
        public override void OnNew()
        {
            // CreateNewWorkflow both shows the dialog and reloads diagrams, so the list searched
            // below already holds the new model.
            if (!CreateNewWorkflow())
                return;

            WorkflowDiagram workflow = null;
            int i = 0;
            // The loop counts the list index of the new model; if newModelGuid is null or not
            // found, workflow stays null and nothing more happens.
            if (newModelGuid.HasValue)
            {
                foreach (WorkflowDiagram w in diagrams)
                {
                    if (w.ModelItemGuid == newModelGuid)
                    {
                        workflow = w;
                        break;
                    }

                    i++;
                }
            }

            if (workflow != null)
            {
                // GetRowHandle turns the list index into a row handle because the view sorts by
                // Name. For example, a new model at list index 2 may appear at a different visible
                // position.
                grvWorkflowDiagrams.FocusedRowHandle = grvWorkflowDiagrams.GetRowHandle(i);
                ShowWizard(DiagramWizardMode.dwmDiagramProperties, delete: false, workflow);
                LoadStates();
            }
        }

        /// <summary>
        /// Returns false without reloading when the dialog did not return OK.
        /// </summary>
        private bool CreateNewWorkflow()
        {
            bool created = CreateWorkflow();
            if (!created)
                return false;

            ReloadDiagrams();
            return created;
        }

        /// <summary>
        /// Copy диаграммы и состояний
        /// </summary>
        public override void OnCopy()
        {
            // Copies the focused diagram's enum values, flows, group links of the flows and their
            // actions into a diagram made with the NewWorkflow dialog. This table maps each source
            // enum value ItemGuid to the ItemGuid of its copy, so the copied flows can point at
            // the copied states.
            Dictionary<Guid, Guid> statesAssociationTable = new Dictionary<Guid, Guid>();

            // The model is loaded again from the store, not taken from the diagrams list.
            Guid modelGuid = (Guid)grvWorkflowDiagrams.GetFocusedRowCellValue("ModelItemGuid");
            WorkflowDiagram diagram = GetWorkFlowDiagram(modelGuid);
            if (diagram == null)
            {
                MessageBoxHelper.Show(this.GetResourceString("PromptSelectWorkflowDiagram"), this);
                return;
            }

            // показываем окно создания workflow
            NewWorkflow frmNewWorkflow = new NewWorkflow(AdministrationInterface);
            // Only Cancel ends the copy here; every other dialog result goes on.
            if (DialogResult.Cancel == frmNewWorkflow.ShowDialog(this))
                return;

            // получаем созданный элемент
            OutlookItem createdWorkFlowItem = frmNewWorkflow.CreatedWorkFlowItem;

            if (createdWorkFlowItem == null)
            {
                MessageBoxHelper.Show(this.GetResourceString("WarnNewWorkflowWasNotCreated"),
                                      this);
                this.Cursor = Cursors.Default;
                return;
            }

            // The target diagram is built from the store using the created item's guid.
            WorkflowDiagram createdDiagram = GetWorkFlowDiagram(createdWorkFlowItem.ItemGuid);

            try
            {
                // create a new enum values
                string statesQuery = string.Format("EnumType = '{0}'", diagram.EnumItem.ItemGuid);

                // The query selects every enum value whose EnumType is the source diagram's enum
                // item.
                OutlookItem[] states = AdministrationInterface.ItemStore.SearchItems(statesQuery,
                                                                                             "EnumValues");
                // если есть значения созданного enum
                if ((states != null) && (states.Length > 0))
                {
                    foreach (OutlookItem item in states)
                    {
                        // Each value is copied, its version is set back to 1 and it is moved to
                        // the new diagram's enum type; the guid mapping is recorded before the
                        // save.
                        OutlookItem newStateItem = new OutlookItem("EnumValues");

                        item.CopyTo(newStateItem);

                        newStateItem.ItemVersion = 1;
                        newStateItem["EnumType"] = createdDiagram.EnumItem.ItemGuid;

                        // Dictionary.Add throws if the same source guid appears twice.
                        statesAssociationTable.Add(item.ItemGuid, newStateItem.ItemGuid);

                        // On a failed save the copy stops; values and flows already saved stay in
                        // the store, and the finally block resets the cursor.
                        if (!AdministrationInterface.ItemStore.SaveItem(newStateItem))
                        {
                            MessageBoxHelper.Show(this.GetResourceString(
                                                    "WarnErrorOccuredOnCreatingNewEnumValues"), this);
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                }

                // One relation helper between the Flows and Groups tables is reused for every
                // copied flow.
                ItemRelations itemRelation = new ItemRelations(AdministrationInterface.ItemStore, "Flows", "Groups");
                // create flows
                FlowItem[] flowItems = diagram.FlowItems;
                if ((flowItems != null) && (flowItems.Length > 0))
                {
                    foreach (FlowItem flowItem in flowItems)
                    {
                        // copy flow item
                        OutlookItem newFlowItem = new OutlookItem("Flows");

                        // Each flow end is moved to the copied state through the table, whose
                        // indexer throws KeyNotFoundException for a guid that was not copied; a
                        // null end is left unset.
                        if (flowItem.ChildStatusGuid != null)
                            newFlowItem.SetGuid("ChildStatusGUID", statesAssociationTable[flowItem.ChildStatusGuid.Value]);
                        if (flowItem.ParentStatusGuid != null)
                            newFlowItem.SetGuid("ParentStatusGUID", statesAssociationTable[flowItem.ParentStatusGuid.Value]);
                        newFlowItem.SetGuid("ModelGUID", createdDiagram.ModelItemGuid);
                        newFlowItem.SetBoolean("RoundTrip", flowItem.Roundtrip);

                        if (!AdministrationInterface.ItemStore.SaveItem(newFlowItem))
                        {
                            MessageBoxHelper.Show(this.GetResourceString(
                                                    "WarnErrorOccuredOnCreatingNewEnumValues"), this);
                            this.Cursor = Cursors.Default;
                            return;
                        }


                        #region copy groups to flow

                        // The groups linked to the source flow are linked to the new flow too; the
                        // group items themselves are shared, not copied.
                        OutlookItem[] groups = AdministrationInterface.ItemStore.GetRelatedItems(
                            flowItem.ItemGuid, "Groups", "GROUP");

                        if ((groups != null) && (groups.Length > 0))
                        {
                            foreach (OutlookItem item in groups)
                            {
                                itemRelation.CreateRelation(item.ItemGuid, newFlowItem.ItemGuid,
                                                            "GROUP", "Groups",
                                                            "Flows");
                            }
                        }

                        #endregion

                        #region copy quest to flow

                        // Each action is copied field by field (ObjectTypeID, Xml, FileAs) and its
                        // FlowGUID is pointed at the new flow.
                        OutlookItem[] actions = AdministrationInterface.ItemStore.GetActions(flowItem.ItemGuid);

                        if ((actions != null) && (actions.Length > 0))
                        {
                            foreach (OutlookItem item in actions)
                            {
                                OutlookItem qv = new OutlookItem("Actions");
                                qv.SetInteger("ObjectTypeID", item.GetInteger("ObjectTypeID"));
                                qv.SetString("Xml", item.GetString("Xml"));
                                qv.SetString("FileAs", item.GetString("FileAs"));
                                qv.SetGuid("FlowGUID", newFlowItem.ItemGuid);

                                if (!AdministrationInterface.ItemStore.SaveItem(qv))
                                {
                                    MessageBoxHelper.Show(this.GetResourceString(
                                                            "WarnErrorOccuredOnCopyingActions"),
                                                          this);
                                    this.Cursor = Cursors.Default;
                                    return;
                                }
                            }
                        }

                        #endregion
                    }

                    // Runs only when the source diagram has flows; without flows, or after an
                    // early return, the diagram list is not reloaded here.
                    ReloadDiagrams();
                }
            }
            finally
            {
                // close wait cursor
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns null when no Models item has this guid; otherwise it builds a diagram from the
        /// model's enum type, flow usage, parent type and system fields.
        /// </summary>
        private WorkflowDiagram GetWorkFlowDiagram(Guid modelGuid)
        {
            OutlookItem model = AdministrationInterface.ItemStore.LoadItem(modelGuid, "Models");
            if (model == null)
                return null;

            return new WorkflowDiagram(AdministrationInterface.ItemStore, model.ItemGuid,
                                       model.GetGuid("EnumTypeGUID").Value,
                                       model.GetBoolean("IsUsingFlows", true).Value, (Guid?)model["ParentType"], model.GetBoolean("IsSystem", true).Value);
        }

        /// <summary>
        /// Clears the list first, so an empty result leaves no diagrams. Only models with
        /// AllowEditItems = 1 are read, with the five listed columns. The direct casts need
        /// non-null ItemGUID, EnumTypeGUID, IsUsingFlows and IsSystem, while ParentType may be null
        /// through GetGuid. The grid is not touched here.
        /// </summary>
        private void LoadDiagrams()
        {
            diagrams.Clear();
            string[] items = new[] { "ItemGUID", "EnumTypeGUID", "IsUsingFlows", "ParentType", "IsSystem" };


            DataSet modelsDataSet = AdministrationInterface.ItemStore.SearchItemsIntoDataSet("AllowEditItems = 1",
                                                                                               "Models", null, items, null);

            if (modelsDataSet.DataSetHasData() == false)
                return;



            foreach (DataRow dataRow in modelsDataSet.GetDataTable().Rows)
            {
                diagrams.Add(new WorkflowDiagram(AdministrationInterface.ItemStore, (Guid)dataRow["ItemGUID"],
                                                 (Guid)dataRow["EnumTypeGUID"],
                                                 (bool)dataRow["IsUsingFlows"], dataRow.GetGuid("ParentType"), (bool)dataRow["IsSystem"]));
            }
        }

        private void ReloadDiagrams()
        {
            // Suspends the diagrams view while the list is refilled; the finally block restores it
            // even if loading throws.
            grvWorkflowDiagrams.BeginDataUpdate();
            try
            {
                LoadDiagrams();
                // Flows are loaded after the diagrams so they follow the focused row of the new
                // list; buttons are refreshed last.
                LoadStates();
                RefreshButtons();
            }
            finally
            {
                grvWorkflowDiagrams.EndDataUpdate();
            }
        }

        private bool CreateWorkflow()
        {
            var created = false;
            // The lambda sets the captured result and the field; on any result but OK,
            // newModelGuid is reset to null so OnNew does not reuse an earlier guid.
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                using (var wizard = new NewWorkflow(base.AdministrationInterface))
                {
                    if (wizard.ShowDialog(this) == DialogResult.OK)
                    {
                        created = true;
                        newModelGuid = wizard.ModelGuid;
                        return;
                    }

                    created = false;
                    newModelGuid = default;
                }
            });

            return created;
        }

        /// <summary>
        /// Give you a current WorkflowDiagram Object
        /// </summary>
        private WorkflowDiagram GetSelectedDiagram()
        {
            // Turns the focused row handle into a data-source row index, which is also the list
            // index, so the result is the focused diagram even while the grid is sorted by name.
            return diagrams[grvWorkflowDiagrams.GetDataSourceRowIndex(grvWorkflowDiagrams.FocusedRowHandle)];
        }

        /// <summary>
        /// Delete a selected workflow
        /// </summary>
        private bool DeleteWorkflow()
        {
            WorkflowDiagram diagram = GetSelectedDiagram();
            if (diagram == null)
            {
                return false;
            }

            // Diagrams without a parent type, or marked as system, are refused without a message.
            if (diagram.ParentTypeGuid == null || diagram.IsSystem)
            {
                return false;
            }

            DialogResult result = MessageBoxHelper.Ask(
                string.Format(this.GetResourceString("PromptDeleteWorkflowDiagram"),
                              diagram.Name), this, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question);

            if (result != DialogResult.Yes)
            {
                return false;
            }

            // The message depends on the return code, but the list is reloaded and true is
            // returned in both cases, so OnDelete moves focus afterwards.
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                GeneralResponse response = AdministrationInterface.ItemStore.RemoveWorkflowModel(
                    diagram.ModelItemGuid);

                string message = response.ReturnCode == enReturnCode.rcSuccess
                    ? "InfoModelWasRemoved"
                    : "WarnWorkflowDiagramCannotBeRemoved";

                MessageBoxHelper.Show(this.GetResourceString(message), this);

                ReloadDiagrams();
            });

            return true;
        }

        /// <summary>
        /// Shows a Wizard
        /// </summary>
        private DialogResult ShowWizard(DiagramWizardMode wizardMode, bool delete, WorkflowDiagram selectedDiagram, Guid? selectedFlowGuid = null)
        {
            // With no diagram the wizard is not opened and DialogResult.None is returned.
            var diagram = selectedDiagram;
            if (diagram == null)
            {
                return DialogResult.None;
            }

            // Selects the diagram's node in the content tree before opening the wizard.
            AdministrationInterface.ContentTree.SelectedNode = diagram.Node;

            using (DiagramWizard wizard = new DiagramWizard(AdministrationInterface, diagram, wizardMode, false))
            {
                // A rename made in the wizard reloads the list and focuses the row again through
                // diagramWizard_DiagramNameChanged.
                wizard.DiagramNameChanged += diagramWizard_DiagramNameChanged;

                if (selectedFlowGuid != null)
                {
                    // The flow is looked up in the currently loaded flows; if it is not found, the
                    // wizard opens without a flow.
                    FlowItem flow = flows.Find((x) => x.ItemGuid == selectedFlowGuid);
                    if (flow != null)
                    {
                        if (wizardMode != DiagramWizardMode.dwmEditFlow)
                        {
                            wizard.LoadSelectedFlow(flow, delete);
                        }
                        else
                        {
                            wizard.LoadFlowForPermissionsPage(flow);
                        }
                    }
                }

                // The dialog's owner is the content tree's parent; only an OK result calls
                // NotifyReload on the diagram.
                DialogResult wizardResult = wizard.ShowDialog(AdministrationInterface.ContentTree.Parent);
                if (wizardResult == DialogResult.OK)
                {
                    diagram.NotifyReload();
                }

                return wizardResult;
            }
        }

        private void diagramWizard_DiagramNameChanged(string newName)
        {
            ReloadDiagrams();

            // LocateByValue returns the row handle of the first row whose Name matches, or a
            // negative value when none does, in which case focus is left alone.
            int index = grvWorkflowDiagrams.LocateByValue("Name", newName);
            if (index < 0)
            {
                return;
            }

            grvWorkflowDiagrams.FocusedRowHandle = index;
        }

        private void gridWorkflowDiagrams_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter on the diagrams grid goes through the same path as the Edit command.
            if (e.KeyCode == Keys.Return)
            {
                OnEdit();
            }
        }

        #region Flows

        private void grvWorkflowDiagrams_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The flows are reloaded under a wait cursor before the buttons are updated for the
            // new row.
            GUI.Common.Design.DisplayWaitCursor(LoadStates);
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            // The buttons follow the focused grid row. Copy, states, delete and edit need any
            // diagram, and new needs none. The flow buttons need a diagram that uses flows.
            WorkflowDiagram diagram = grvWorkflowDiagrams.GetFocusedRow() as WorkflowDiagram;

            // The chained assignment sets Copy and the states button to the same value.
            base.AdministrationInterface.CopyEnabled =
                diagramsRibbonControl.StatesBarButtonItem.Enabled = (diagram != null);

            bool enabled = (diagram != null);
            AdministrationInterface.DeleteEnabled = enabled;
            AdministrationInterface.EditEnabled = enabled;
            AdministrationInterface.CreateNewEnabled = true;

            // With no focused diagram, the null-conditional gives false, so the flow buttons are
            // disabled.
            bool flowsEnabled = diagram?.IsUsingFlows ?? false;
            diagramsRibbonControl.NewFlowUsingExistingStateBarButtonItem.Enabled =
                diagramsRibbonControl.ModifyBarButtonItem.Enabled =
                    diagramsRibbonControl.RemoveBarButtonItem.Enabled = flowsEnabled;
        }

        private void LoadStates()
        {
            // Clears the flows first, so with no diagram rows the states grid ends up empty; the
            // finally block ends the update even on the early return.
            grvStates.BeginDataUpdate();

            try
            {
                flows.Clear();

                if (grvWorkflowDiagrams.RowCount == 0)
                    return;

                // The focused row is cast directly, so it must be a WorkflowDiagram whenever the
                // grid has rows.
                WorkflowDiagram diagram = (WorkflowDiagram)grvWorkflowDiagrams.GetFocusedRow();

                LoadStates(diagram.ModelItemGuid, diagram.EnumTypeGuid);
                grvStates.RefreshData();
            }
            finally
            {
                grvStates.EndDataUpdate();
            }
        }

        /// <summary>
        /// Reads the model's flows and then its enum values with parameterized queries, and stops
        /// if either set is empty, which leaves flows empty.
        /// </summary>
        private void LoadStates(Guid modelGuid, Guid enumTypeGuid)
        {
            var query = new DbQueryParameter("@ModelGUID", modelGuid).ConvertToArray();

            var flowDataSet = AdministrationInterface.ItemStore.SearchItemsIntoDataSet(
                filterCondition: "ModelGUID = @ModelGUID",
                tableName: "Flows",
                queryParameters: query);

            if (!flowDataSet.DataSetHasData())
            {
                return;
            }


            var parameters = new DbQueryParameter("@ItemGUID", enumTypeGuid).ConvertToArray();

            var statesDataSet = AdministrationInterface.ItemStore.SearchItemsIntoDataSet(
                filterCondition: "EnumType = @ItemGUID",
                tableName: "EnumValues",
                queryParameters: parameters,
                fields: GetStateItemFields());

            if (!statesDataSet.DataSetHasData())
            {
                return;
            }

            var dtStates = statesDataSet.GetDataTable();

            // Flows without a child state are skipped; the parent state is optional. Select with
            // Single throws unless exactly one enum value matches. Example: a flow with a null
            // ParentStatusGUID and child X gives FlowItem(row, row of X, null).
            foreach (DataRow dataRow in flowDataSet.GetDataTable().Rows)
            {
                if (dataRow["ChildStatusGUID"] == DBNull.Value)
                {
                    continue;
                }

                DataRow parentStateItem = null;

                if (dataRow["ParentStatusGUID"] != DBNull.Value)
                {
                    parentStateItem = dtStates.Select(string.Format("ItemGUID = '{0}'",
                                                        dataRow["ParentStatusGUID"])).Single();
                }

                DataRow childStateItem = dtStates.Select(string.Format("ItemGUID = '{0}'",
                                                                        (Guid)dataRow["ChildStatusGUID"])).Single();

                flows.Add(new FlowItem(dataRow, childStateItem, parentStateItem));
            }
        }
        #endregion

        /// <summary>
        /// Вызывается после загрузки данных
        /// </summary>
        public override void EndInitUserInterface()
        {
            // Binds the list after InitUserInterface has unbound and cleared it.
            gridWorkflowDiagrams.DataSource = diagrams;
        }

        private void splitContainerControl1_SplitterMoved(object sender, EventArgs e)
        {
            // Saves the position on every move; InitUserInterface reads it back under the same
            // key.
            RegistryUtility.CreateRegistryValue("WorkflowSplitterPosition", splitContainerControl1.SplitterPosition);
        }

        public override void InitUserInterface()
        {
            // The grid is unbound before the list is cleared, so nothing is bound during the
            // reload.
            gridWorkflowDiagrams.DataSource = null;
            diagrams.Clear();

            // load value from registry for splitter
            object splitterPos = RegistryUtility.ReadRegistryValue("WorkflowSplitterPosition");
            if (splitterPos != null)
            {
                // The unboxing cast needs the stored value to be an int, which is what
                // SplitterMoved writes.
                splitContainerControl1.SplitterPosition = (int)splitterPos;
            }
        }

        private void grvWorkflowDiagrams_GotFocus(object sender, EventArgs e)
        {
        }

        private void grvStates_GotFocus(object sender, EventArgs e)
        {
        }

        private void gridWorkflowDiagrams_RowDoubleClick(object sender, EventArgs e)
        {
            // EditEnabled comes from RefreshButtons and is true only when a diagram has focus.
            if (!AdministrationInterface.EditEnabled)
            {
                return;
            }

            OnEdit();
        }

        /// <summary>
        /// Opens the focused flow of the focused diagram in edit-flow mode, gated by the same
        /// EditEnabled flag.
        /// </summary>
        private void grdStates_RowDoubleClick(object sender, EventArgs e)
        {
            if (!AdministrationInterface.EditEnabled)
            {
                return;
            }

            ShowWizard(DiagramWizardMode.dwmEditFlow, false, GetSelectedDiagram(), SelectedFlowGuid);
        }

        /// <summary>
        /// Reads the hidden ItemGuid column of the focused states row; a null value passes the
        /// Guid? cast, and ShowWizard then skips the flow lookup.
        /// </summary>
        private Guid? SelectedFlowGuid => (Guid?)grvStates.GetFocusedRowCellValue("ItemGuid");

        protected override IPageContextualRibbonControl GetContextualRibbonControl()
        {
            return diagramsRibbonControl;
        }

        /// <summary>
        /// Return array of state item fields
        /// </summary>
        private string[] GetStateItemFields()
        {
            // The capacity allows for four fixed names plus one per language. Example: with two
            // languages, the array has six fields.
            List<string> fields = new List<string>(4 + Languages.LANGUAGES.Count) { "ItemGUID", "FileAs", "EnumType", "Rank", };
            fields.AddRange(Languages.LANGUAGES);

            return fields.ToArray();
        }

        #region Convert Workflow to BASIC or ADVANCED

        /// <summary>
        /// The menu item is added only over a row. A diagram that uses flows is offered conversion
        /// to basic, any other to advanced, and the lambda keeps the diagram focused when the menu
        /// opened.
        /// </summary>
        private void grvWorkflowDiagrams_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.InRow)
            {
                WorkflowDiagram diagram = GetSelectedDiagram();
                if (diagram == null)
                    return;

                if (diagram.IsUsingFlows)
                {
                    e.Menu.Items.Add(new DXMenuItem(this.GetResourceString("ConvertToBasicWorkflow"),
                        (s, x) => ConvertWorkflow(diagram, true)));
                }
                else
                {
                    e.Menu.Items.Add(new DXMenuItem(this.GetResourceString("ConvertToAdvancedWorkflow"),
                        (s, x) => ConvertWorkflow(diagram, false)));
                }
            }
        }

        /// <summary>
        /// Конвертирует Workflow диаграмму
        /// </summary>
        /// <param name="diagram"> Диаграмма </param>
        /// <param name="convertToBasic"> Нужно ли конвертить в Базовый вариант. True - нужно, False - сконвертить в Advanced </param>
        private void ConvertWorkflow(WorkflowDiagram diagram, bool convertToBasic)
        {
            // Proceeds only if the user answers Yes; the stored procedure is chosen by direction
            // and gets the model guid, and then the list is reloaded.
            if (MessageBoxHelper.Ask(string.Format(this.GetResourceString("ConvertWorkflowWarning"),
                                    diagram.Name), this, MessageBoxDefaultButton.Button1,
                                    MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                string procedureName = convertToBasic ? "jalsaRenSP_ConvertWorkflowToBasic" : "jalsaRenSP_ConvertWorkflowToAdvanced";

                AdministrationInterface.ItemStore.ExecuteProcedure(procedureName, diagram.ModelItemGuid);
                ReloadDiagrams();
            });
        }

        #endregion
    }
}
