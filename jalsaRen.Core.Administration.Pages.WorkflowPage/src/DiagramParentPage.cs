/*
 * Lets the user pick a parent state and a child state of a workflow diagram, and stores both
 * choices and the matching flow item in the shared DataStore. Load fills the parent combo
 * according to the wizard mode. Each parent selection change writes that parent to the DataStore
 * and refills the child combo from the diagram's resulting states. Save writes the parent first
 * and then the child, and the child step looks up or builds the FlowItem for that pair. The two
 * loading flags stop programmatic refills from clearing DataStore.ToStateGroups, while user
 * changes clear it.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class DiagramParentPage : WizardPage, ISuppressValueChangeCheckOnChildControls
    {
        /// <summary>
        /// Plain string entry put at the top of the parent combo; it is not a StateItem, so
        /// choosing it is saved as a null parent state.
        /// </summary>
        readonly string initialStateName;

        /// <summary>
        /// True while LoadExistingStates refills the child combo, so
        /// cmbExistingState_SelectedIndexChanged leaves ToStateGroups alone.
        /// </summary>
        bool childLoading = false;
        /// <summary>
        /// True while Load fills the parent combo, so LoadExistingStatesForParent leaves
        /// ToStateGroups alone.
        /// </summary>
        bool parentLoading = false;

        private LangLabel lblParentStatus;
        private ComboBoxEdit cmbStates;
        private LangLabel lblChildStatus;
        private ComboBoxEdit cmbExistingState;

        #region Inits

        public DiagramParentPage()
        {
            InitializeComponent();

            initialStateName = this.GetResourceString("InitialStateName");
        }

        #endregion

        #region Properties

        public override string HelpUrl
        {
            get
            {
                return null;
            }
        }
        public override string PageName
        {
            get { return "DiagramParentPage"; }
        }
        public override string HeaderText
        {
            get
            {
                // Only DeleteExisting gets its own header; every other mode shares the
                // select-parent-and-child text.
                switch (this.DataStore.WizardMode)
                {
                    case ChangePageActionEnum.DeleteExisting:
                        return this.GetResourceString("DiagramDeleteParentStatusHeaderText");
                    default:
                        return this.GetResourceString("DiagramSelectParentAndChildStatus");
                }
            }
        }
        public override string WizardTitleText
        {
            get
            {
                if (this.DataStore.WorkflowDiagram != null)
                    return this.DataStore.WorkflowDiagram.Name;
                return null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create and Extend continue to the name page, DeleteExisting and any unlisted mode go to
        /// the summary, and Cancel throws.
        /// </summary>
        public override string NextPage()
        {
            switch (this.DataStore.WizardMode)
            {
                case ChangePageActionEnum.Create:
                    return "DiagramEditNamePage";
                case ChangePageActionEnum.Extend:
                    return "DiagramEditNamePage";
                case ChangePageActionEnum.DeleteExisting:
                    return "DiagramSummaryPage";
                case ChangePageActionEnum.Cancel:
                    throw new InvalidOperationException(string.Format("Unknown ChangePageAction '{0}'", DataStore.WizardMode));
                default:
                    return "DiagramSummaryPage";
            }
        }

        /// <summary>
        /// True because Validate shows its own warning box before returning false.
        /// </summary>
        public override bool ValidationHasOwnErrorMessage
        {
            get
            {
                return true;
            }
        }

        private FlowItem SelectedFlowItem
        {
            get;
            set;
        }

        private bool DeleteFlow
        {
            get;
            set;
        }

        /// <summary>
        /// Fills the parent combo for the current mode. Setting SelectedItem or SelectedIndex here
        /// raises cmbStates_SelectedIndexChanged, which refills the child combo as a side effect.
        /// Without a diagram the page is left as it was.
        /// </summary>
        public override void Load()
        {
            if (this.DataStore.WorkflowDiagram == null) return;

            parentLoading = true;

            var wizardMode = this.DataStore.WizardMode;
            var wizardDiagram = this.DataStore.WorkflowDiagram;

            // Both combos are emptied so that repeated loads do not stack duplicate entries.
            this.ClearStates();

            wizardDiagram.NotifyReload();

            var stateItems = wizardDiagram.StateItems;
            switch (wizardMode)
            {
                // Create offers the initial entry first, then every state by Rank, and preselects
                // the state whose guid matches the stored parent; a null stored parent matches
                // nothing.
                case ChangePageActionEnum.Create:
                    this.cmbStates.Properties.Items.Add(initialStateName);

                    foreach (var state in stateItems.OrderBy(x => x.Rank))
                    {
                        this.cmbStates.Properties.Items.Add(state);
                        if (state.ItemGuid == this.DataStore.ParentState?.ItemGuid)
                            this.cmbStates.SelectedItem = state;
                    }

                    break;

                case ChangePageActionEnum.DeleteExisting:
                case ChangePageActionEnum.Extend:
                    StateItem[] resultingStates = null;
                    // Guid.Empty is the key used for the no-parent position, as in
                    // LoadExistingStates, so the initial entry is offered only if flows start from
                    // it.
                    resultingStates = wizardDiagram.GetResultingStates(Guid.Empty);

                    if (resultingStates != null && resultingStates.Length > 0)
                    {
                        this.cmbStates.Properties.Items.Add(initialStateName);
                    }

                    // Only states with at least one resulting state are listed. For example, with
                    // A (Rank 1) flowing to B, and B (Rank 2) with no flows, only A is added.
                    foreach (var state in stateItems.OrderBy(x => x.Rank))
                    {
                        resultingStates = wizardDiagram.GetResultingStates(state.ItemGuid);
                        if (resultingStates != null && resultingStates.Length >= 1)
                        {
                            this.cmbStates.Properties.Items.Add(state);
                            if (state.ItemGuid == this.DataStore.ParentState?.ItemGuid)
                                this.cmbStates.SelectedItem = state;
                        }
                    }

                    // A loaded flow without a parent and no stored parent selects index 0, which
                    // is the initial entry when it was added above.
                    if (this.SelectedFlowItem != null && this.SelectedFlowItem.ParentState == null
                        && this.DataStore.ParentState == null
                        && this.cmbStates.Properties.Items.Count > 0)
                    {
                        this.cmbStates.SelectedIndex = 0;
                    }
                    break;

                default:
                    throw new InvalidOperationException(string.Format("WizardMode '{0}' is not supported", wizardMode));
            }
            // If no stored parent matched, the first entry is selected so the child combo still
            // gets filled.
            if (this.cmbStates.SelectedIndex < 0)
            {
                this.cmbStates.SelectedIndex = 0;
            }

            parentLoading = false;
        }

        /// <summary>
        /// The parent must be chosen. The initial string counts as chosen because its EditValue is
        /// not null. In the three listed modes a child is required as well.
        /// </summary>
        public override bool Validate()
        {
            if (this.cmbStates.EditValue == null)
            {
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnParentStatusMustBeSelected"), this);
                return false;
            }

            if ((this.DataStore.WizardMode == ChangePageActionEnum.DeleteExisting ||
                this.DataStore.WizardMode == ChangePageActionEnum.Extend ||
                this.DataStore.WizardMode == ChangePageActionEnum.Create) &&
                this.cmbExistingState.EditValue == null)
            {
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnChildStatusIsNotSelected"), this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order matters because SaveChildState reads the DataStore.ParentState that
        /// SaveParentState has just written.
        /// </summary>
        public override void Save()
        {
            this.SaveParentState();
            this.SaveChildState();
        }

        /// <summary>
        /// Copies the flow's parent and child into the DataStore so the next Load preselects them.
        /// The flowItem is dereferenced at once, so null throws. With delete false the wizard mode
        /// stays as it is.
        /// </summary>
        public void LoadSelectedFlow(FlowItem flowItem, bool delete)
        {
            this.SelectedFlowItem = flowItem;
            this.DeleteFlow = delete;
            this.DataStore.FlowItem = flowItem;
            this.DataStore.ParentState = flowItem.ParentState;
            this.DataStore.ChildState = flowItem.ChildState;

            if (delete)
                this.DataStore.WizardMode = ChangePageActionEnum.DeleteExisting;
        }

        /// <summary>
        /// With nothing selected the DataStore is left unchanged. Otherwise the as-cast turns the
        /// initial string into a null parent.
        /// </summary>
        private void SaveParentState()
        {
            if (this.cmbStates.SelectedItem == null)
                return;

            StateItem state = this.cmbStates.SelectedItem as StateItem;
            StateItem parentState = null;
            if (state != null)
            {
                parentState = state;
            }
            this.DataStore.ParentState = parentState;
        }

        /// <summary>
        /// Stores the chosen child, then takes the existing flow between parent and child, or
        /// builds a new FlowItem for the pair on the diagram's ModelItemGuid. A null parent is
        /// looked up with a null guid.
        /// </summary>
        private void SaveChildState()
        {
            if (this.cmbExistingState.SelectedItem == null)
                return;

            StateItem state = (StateItem)this.cmbExistingState.SelectedItem;
            this.DataStore.ChildState = state;
            if (this.DataStore.WorkflowDiagram == null)
                return;

            WorkflowDiagram diagram = this.DataStore.WorkflowDiagram;
            StateItem parentState = this.DataStore.ParentState;
            Guid? parentGuid = parentState == null ? (Guid?)null : parentState.ItemGuid;

            FlowItem flowItem = diagram.GetFlowItem(parentGuid, state.ItemGuid);
            if (flowItem == null)
            {
                flowItem = new FlowItem(parentState, state, diagram.ModelItemGuid);
            }
            this.DataStore.FlowItem = flowItem;
        }

        /// <summary>
        /// A user change of parent discards ToStateGroups in both branches; during Load it is kept.
        /// The parent is saved at once so that LoadExistingStates reads the new value.
        /// </summary>
        private void LoadExistingStatesForParent()
        {
            StateItem parentState = this.cmbStates.SelectedItem as StateItem;

            if (parentState != null)
            {
                if (this.DataStore.ToStateGroups != null && !this.parentLoading)
                {
                    this.DataStore.ToStateGroups = null;
                }
            }
            else
            {
                if (!this.parentLoading)
                {
                    this.DataStore.ToStateGroups = null;
                }
            }

            SaveParentState();
            this.LoadExistingStates();
        }

        /// <summary>
        /// Refills the child combo from the targets of the stored parent, using Guid.Empty when
        /// there is no parent. The childLoading flag is raised before the early return.
        /// </summary>
        private void LoadExistingStates()
        {
            childLoading = true;

            if (this.DataStore.WorkflowDiagram == null ||
                this.DataStore.WizardMode == ChangePageActionEnum.Cancel)
                return;


            this.cmbExistingState.Properties.Items.Clear();

            StateItem parentState = this.DataStore.ParentState;
            WorkflowDiagram diagram = this.DataStore.WorkflowDiagram;
            StateItem[] states = diagram.GetResultingStates(parentState?.ItemGuid ?? Guid.Empty);
            StateItem state = this.DataStore.ChildState;
            var wizardMode = this.DataStore.WizardMode;

            switch (wizardMode)
            {
                case ChangePageActionEnum.DeleteExisting:
                case ChangePageActionEnum.Extend:
                    // Extend and DeleteExisting list the parent's existing targets. If no child is
                    // stored, the selected flow's child is preselected.
                    if (state == null && this.SelectedFlowItem != null)
                        state = this.SelectedFlowItem.ChildState;
                    foreach (var itemState in states.OrderBy(x => x.Rank))
                    {
                        this.cmbExistingState.Properties.Items.Add(itemState);

                        if (state != null)
                        {
                            if (itemState.ItemGuid == state.ItemGuid)
                                this.cmbExistingState.SelectedItem = itemState;
                        }
                    }

                    break;
                // Create lists states that are neither the parent nor already a target of it. For
                // example, with states A, B and C, parent A and an existing flow A to B, only C is
                // offered.
                case ChangePageActionEnum.Create:
                    foreach (var item in diagram.StateItems.Where(x => x.ItemGuid != parentState?.ItemGuid)
                                                           .OrderBy(x => x.Rank))
                    {
                        if (!IsStateContained(states, item.ItemGuid))
                        {
                            this.cmbExistingState.Properties.Items.Add(item);
                            if (state != null)
                            {
                                if (item.ItemGuid == state.ItemGuid)
                                    this.cmbExistingState.SelectedItem = item;
                            }
                        }
                    }

                    break;
                default:
                    throw new InvalidOperationException(string.Format("WizardMode '{0}' is not supported", wizardMode));
            }

            // If nothing matched the stored child, the first candidate is selected.
            if (this.cmbExistingState.SelectedIndex < 0)
            {
                this.cmbExistingState.SelectedIndex = 0;
            }

            childLoading = false;
        }

        private void ClearStates()
        {
            this.cmbStates.Properties.Items.Clear();
            this.cmbExistingState.Properties.Items.Clear();
            this.cmbStates.EditValue = null;
            this.cmbExistingState.EditValue = null;
        }

        /// <summary>
        /// Returns false for an empty array; otherwise checks whether any state has the given guid.
        /// </summary>
        private bool IsStateContained(StateItem[] states, Guid stateGuid)
        {
            if (states.IsEmpty())
                return false;

            return states.Any(x => x.ItemGuid == stateGuid);
        }

        #endregion

        #region EventHandler

        private void cmbStates_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadExistingStatesForParent();
        }

        /// <summary>
        /// Only a user change of child clears ToStateGroups; refills done by LoadExistingStates
        /// keep it.
        /// </summary>
        private void cmbExistingState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.DataStore.ToStateGroups != null && !childLoading)
            {
                this.DataStore.ToStateGroups = null;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Parent combo at the top and child combo below it. Both have text editing disabled, so
        /// only list items can be chosen, and both selection handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbStates = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblParentStatus = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblChildStatus = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.cmbExistingState = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExistingState.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbStates
            // 
            this.cmbStates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStates.Location = new System.Drawing.Point(137, 0);
            this.cmbStates.Name = "cmbStates";
            this.cmbStates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStates.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbStates.Size = new System.Drawing.Size(265, 20);
            this.cmbStates.TabIndex = 0;
            this.cmbStates.SelectedIndexChanged += new System.EventHandler(this.cmbStates_SelectedIndexChanged);
            // 
            // lblParentStatus
            // 
            this.lblParentStatus.AutoEllipsis = true;
            this.lblParentStatus.Location = new System.Drawing.Point(0, 3);
            this.lblParentStatus.Name = "lblParentStatus";
            this.lblParentStatus.Size = new System.Drawing.Size(131, 13);
            this.lblParentStatus.TabIndex = 0;
            this.lblParentStatus.Text = "DiagramSelectParentStatus";
            this.lblParentStatus.ToolTip = "DiagramSelectParentStatus";
            this.lblParentStatus.Translate = "DiagramSelectParentStatus";
            // 
            // lblChildStatus
            // 
            this.lblChildStatus.AutoEllipsis = true;
            this.lblChildStatus.Location = new System.Drawing.Point(0, 29);
            this.lblChildStatus.Name = "lblChildStatus";
            this.lblChildStatus.Size = new System.Drawing.Size(131, 13);
            this.lblChildStatus.TabIndex = 0;
            this.lblChildStatus.Text = "DiagramSelectChildStatus";
            this.lblChildStatus.ToolTip = "DiagramSelectChildStatus";
            this.lblChildStatus.Translate = "DiagramSelectChildStatus";
            // 
            // cmbExistingState
            // 
            this.cmbExistingState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbExistingState.Location = new System.Drawing.Point(137, 26);
            this.cmbExistingState.Name = "cmbExistingState";
            this.cmbExistingState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbExistingState.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbExistingState.Size = new System.Drawing.Size(265, 20);
            this.cmbExistingState.TabIndex = 1;
            this.cmbExistingState.SelectedIndexChanged += new System.EventHandler(this.cmbExistingState_SelectedIndexChanged);
            // 
            // DiagramParentPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbExistingState);
            this.Controls.Add(this.lblChildStatus);
            this.Controls.Add(this.lblParentStatus);
            this.Controls.Add(this.cmbStates);
            this.Name = "DiagramParentPage";
            this.Size = new System.Drawing.Size(402, 384);
            ((System.ComponentModel.ISupportInitialize)(this.cmbStates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExistingState.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
