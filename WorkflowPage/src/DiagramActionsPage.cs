/*
 * A wizard page for viewing, adding, editing and removing the workflow actions of the current flow
 * item, split into actions before and after a switch by a combo box. Load takes the actions item
 * from the shared DataStore under "Actions", or otherwise asks Connection for the item's related
 * "Actions" items, then deserializes its XML into a CustomActions tree. It shows the actions of
 * the event whose type matches the combo selection. Add, edit and remove change the in-memory tree
 * and then call Save, which serializes the whole tree back into the item and stores it under
 * "Actions".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Xml.Actions;
using DevExpress.XtraEditors;
using exGrid = DevExpress.XtraGrid.GridControl;
 
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using jalsaRen.Core;


namespace WorkflowPage
{
	/// <summary>
	/// Wizard page for actions on the flow item taken from DataStore under "FlowItem"; the
	/// after-page subclass reuses all of this logic.
	/// </summary>
	public class DiagramActionsPage : WizardPage
	{
        /// <summary>
        /// Holds every event of the actions item, not only the one shown, so Save writes both
        /// before and after lists. It stays null when CustomActions.Load returns null.
        /// </summary>
        private jalsaRen.Core.Xml.Actions.CustomActions _customActions = null;
        /// <summary>
        /// The item that Save writes XML into: either the loaded one or a new item with ParentID
        /// "Actions" and ItemVersion 0.
        /// </summary>
        private OutlookItem _actionsItem = null;
		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.ListBoxControl lstActions;
		private DevExpress.XtraEditors.SimpleButton btnAdd;
		private DevExpress.XtraEditors.SimpleButton btnRemove;
		private DevExpress.XtraEditors.SimpleButton btnEdit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private DevExpress.XtraEditors.ComboBoxEdit cboSelectAction;
        private DevExpress.XtraEditors.LabelControl lblSelectActionType;

        public virtual string ActionsMode
        {
            get 
            {
                return "BeforeActions";
            }
        }
        /// <summary>
        /// Index 0 ("Actions before") maps to BeforeSwitch, and any other index, including -1 with
        /// nothing selected, maps to AfterSwitch. The order of the combo items in
        /// InitializeComponent must match this.
        /// </summary>
        ActionEventType EventTypeInternal
        {
            get
            {
                if (cboSelectAction.SelectedIndex == 0)
                    return ActionEventType.BeforeSwitch;
                else
                    return ActionEventType.AfterSwitch;
            }
        }
		public DiagramActionsPage()
		{
            InitializeComponent();
        }
        #region public overrides
        public override string PageName
        {
            get
            {
                return "DiagramActionsBeforePage";
            }
        }

        public override string HeaderText
        {
            get
            {
                return "Please specify actions related to the current flow";
            }
        }

        /// <summary>
        /// Uses the diagram's Name when the store holds a "WorkflowDiagram", otherwise null.
        /// </summary>
        public override string WizardTitleText
        {
            get
            {
                if (DataStore.Contains("WorkflowDiagram"))
                    return ((WorkflowDiagram)DataStore[ "WorkflowDiagram" ]).Name;

                return null;
            }
        }
        public override string NextPage()
        {
            return "DiagramSummaryPage";
        }
        public override void Init()
        {
        }
        /// <summary>
        /// Without a flow item the list and _customActions keep their previous state. The combo
        /// handler also calls this, so changing the action type reloads.
        /// </summary>
        public override void Load()
        {
            if (!DataStore.ContainsKey("FlowItem"))
                return;
            ReloadActions();
        }

        private void ReloadActions()
        {
            OutlookItem item = DataStore["FlowItem"] as OutlookItem;
            OutlookItem[] actionsItem;
            // The store copy takes precedence over the connection, so after Save puts the item
            // under "Actions", later reloads see the edited tree instead of the persisted one.
            if (DataStore.ContainsKey("Actions"))
            {
                actionsItem = new OutlookItem[] { DataStore["Actions"] as OutlookItem };
            }
            else
            {
                actionsItem = Connection.GetRelatedItems(item, "Actions", "WORKFLOWACTION");
            }
            // With no existing actions item, a new item and a tree holding one empty event of the
            // current type are built.
            if (actionsItem.Length < 1)
            {
                _actionsItem = new OutlookItem();
                _actionsItem.ParentID = "Actions";
                _actionsItem["ItemVersion"] = 0;
                _customActions = new CustomActions();
                _customActions.EventList = new Event[] { new Event() };
                _customActions.EventList[0].Type = EventTypeInternal;
            }
            else
            {
                _actionsItem = actionsItem[0];
                // If this returns null, the list stays empty and btnAdd_Click later builds a fresh
                // tree.
                _customActions = CustomActions.Load(_actionsItem["Xml"] as string);
            }
            jalsaRen.Core.Xml.Actions.Action[] actions = null;
            if (_customActions != null)
            {
                // The first event with a matching type wins; if none matches, actions stays null.
                foreach (Event ev in _customActions.EventList)
                {
                    if (ev.Type == EventTypeInternal)
                    {
                        actions = ev.ActionList;
                        break;
                    }
                }
            }
            LoadActionsList(actions);
        }

        /// <summary>
        /// Fills the list box from the given array. A null array means no event matched or the
        /// matching event had no action list; in that case a new empty event of the current type is
        /// appended. For example, a tree with [BeforeSwitch] viewed as "Actions after" becomes
        /// [BeforeSwitch, AfterSwitch].
        /// </summary>
        private void LoadActionsList(jalsaRen.Core.Xml.Actions.Action[] actions)
        {
            lstActions.Items.Clear();
            if (actions == null)
            {
                if (_customActions != null)
                {
                    ArrayList list = new ArrayList(_customActions.EventList);
                    Event ev = new Event();
                    ev.Type = EventTypeInternal;
                    list.Add(ev);
                    _customActions.EventList = (Event[])list.ToArray(typeof(Event));
                }
                return;
            }
            foreach (jalsaRen.Core.Xml.Actions.Action ac in actions)
            {
                lstActions.Items.Add(new ActionsListBoxItem(ac));
            }
        }

        /// <summary>
        /// Serializes the entire tree to a string and replaces whatever the store held under
        /// "Actions" with _actionsItem.
        /// </summary>
        public override void Save()
        {
            XmlSerializer customActionsSerializer = new XmlSerializer(typeof(CustomActions));
            StringWriter writer = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(writer);
            customActionsSerializer.Serialize(xmlTextWriter, _customActions);
            _actionsItem["Xml"] = writer.ToString();
            AddToStore("Actions", _actionsItem);
        }

        public override bool Validate()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Shared by the Edit button and a list double-click.
        /// </summary>
        private void EditAction()
        {
            try
            {
                if (lstActions.SelectedItem == null)
                    return;
                ActionsListBoxItem item = (ActionsListBoxItem)lstActions.SelectedItem;
                // The wizard receives the selected Action object itself. The dialog result is not
                // checked, so Save and ReloadActions run however the dialog closes and rebuild the
                // list from the tree.
                ActionWizard wizard = new ActionWizard(Connection, item.Action);
                wizard.ShowDialog(this);
                Save();
                ReloadActions();
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot show the wizard", ex);
            }
        }
        /// <summary>
        /// Runs the action wizard with no action; cancelling, or finishing without an "Action"
        /// entry in the wizard's store, leaves everything unchanged.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                ActionWizard wizard = new ActionWizard(Connection, null);
                if (wizard.ShowDialog(this) != DialogResult.OK)
                    return;
                if (!wizard.DataStore.ContainsKey("Action"))
                    return;

                jalsaRen.Core.Xml.Actions.Action ac = (jalsaRen.Core.Xml.Actions.Action)
                    wizard.DataStore["Action"];
                ArrayList list;

                // Covers a tree that failed to load, with the same single-event layout that
                // ReloadActions builds.
                if (_customActions == null)
                {
                    _customActions = new CustomActions();
                    _customActions.EventList = new Event[] { new Event() };
                    _customActions.EventList[0].Type = EventTypeInternal;
                }
                foreach (Event ev in _customActions.EventList)
                {
                    if (ev.Type == EventTypeInternal)
                    {
                        list = null;
                        // EventList and ActionList are fixed arrays, so each one is copied into an
                        // ArrayList, extended, and converted back.
                        if (ev.ActionList == null)
                            list = new ArrayList();
                        else
                            list = new ArrayList(ev.ActionList);
                        list.Add(ac);
                        lstActions.Items.Add(new ActionsListBoxItem(ac));
                        ev.ActionList = (jalsaRen.Core.Xml.Actions.Action[])list.ToArray(typeof(jalsaRen.Core.Xml.Actions.Action));
                        break;
                    }
                }
                // Runs even when no event of the current type was found, in which case nothing was
                // added.
                Save();
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Cannot show the wizard", ex);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditAction();
        }

        private void lstActions_DoubleClick(object sender, EventArgs e)
        {
            EditAction();
        }

        /// <summary>
        /// Removes the selected action from the current event's list and from the list box, then
        /// saves.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstActions.SelectedItem == null)
                return;
            ActionsListBoxItem item = (ActionsListBoxItem)lstActions.SelectedItem;
            ArrayList list = null;
            foreach (Event ev in _customActions.EventList)
            {
                if (ev.Type == EventTypeInternal)
                {
                    list = new ArrayList(ev.ActionList);
                    // ArrayList.Remove drops only the first entry that Equals the wrapped action.
                    list.Remove(item.Action);
                    lstActions.Items.Remove(item);
                    ev.ActionList = (jalsaRen.Core.Xml.Actions.Action[])list.ToArray(typeof(jalsaRen.Core.Xml.Actions.Action));
                    break;
                }
            }
            Save();
        }

        /// <summary>
        /// Edit and Remove are enabled only while an item is selected; both start disabled in
        /// InitializeComponent.
        /// </summary>
        private void lstActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableItems = false;
            if (lstActions.SelectedIndices.Count > 0)
            {
                enableItems = true;
            }
            foreach (Control ctrl in new Control[] { btnEdit, btnRemove })
            {
                ctrl.Enabled = enableItems;
            }
        }

        #region Components init
        /// <summary> 
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.lstActions = new DevExpress.XtraEditors.ListBoxControl();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.cboSelectAction = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSelectActionType = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.lstActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectAction.Properties)).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(25, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available actions:";

            this.lstActions.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right))); 
			this.lstActions.Location = new System.Drawing.Point(154, 43);
            this.lstActions.Name = "lstActions";
            this.lstActions.Size = new System.Drawing.Size(344, 258);
            this.lstActions.TabIndex = 1;
            this.lstActions.DoubleClick += new System.EventHandler(this.lstActions_DoubleClick);
            this.lstActions.SelectedIndexChanged += new System.EventHandler(this.lstActions_SelectedIndexChanged);
            
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdd.Location = new System.Drawing.Point(504, 43);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(96, 24);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add action";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(504, 103);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(96, 24);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove action";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            
            this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new System.Drawing.Point(504, 73);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(96, 24);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "Edit action";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
           
            this.cboSelectAction.EditValue = "Actions before";
            this.cboSelectAction.Location = new System.Drawing.Point(154, 17);
            this.cboSelectAction.Name = "cboSelectAction";
            this.cboSelectAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboSelectAction.Properties.Items.AddRange(new object[] {
            "Actions before",
            "Actions after"});
            this.cboSelectAction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboSelectAction.Size = new System.Drawing.Size(168, 20);
            this.cboSelectAction.TabIndex = 5;
            this.cboSelectAction.SelectedIndexChanged += new System.EventHandler(this.cboSelectAction_SelectedIndexChanged);
            
            this.lblSelectActionType.Location = new System.Drawing.Point(25, 20);
            this.lblSelectActionType.Name = "lblSelectActionType";
            this.lblSelectActionType.Size = new System.Drawing.Size(123, 13);
            this.lblSelectActionType.TabIndex = 6;
            this.lblSelectActionType.Text = "Please select action type:";
           
            this.Controls.Add(this.lblSelectActionType);
            this.Controls.Add(this.cboSelectAction);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstActions);
            this.Controls.Add(this.label1);
            this.Name = "DiagramActionsPage";
            this.Size = new System.Drawing.Size(617, 384);
            ((System.ComponentModel.ISupportInitialize)(this.lstActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectAction.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion

        /// <summary>
        /// Reloads so the list shows the actions of the newly chosen event type.
        /// </summary>
        private void cboSelectAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            Load();
        }

    }

    /// <summary>
    /// Differs from the base page only in its names and header text; the event type still comes
    /// from the combo box.
    /// </summary>
    public class DiagramActionsAfterPage : DiagramActionsPage
    {
        public override string ActionsMode
        {
            get
            {
                return "ActionsAfter";
            }
        }
        
        public override string NextPage()
        {
            return "DiagramSummaryPage";
        }
        #region public overrides
        public override string PageName
        {
            get
            {
                return "DiagramActionsAfterPage";
            }
        }

        public override string HeaderText
        {
            get
            {
                return "Actions after the state is changed";
            }
        }
        #endregion
    }
    
    #region ActionsListBoxItem
    /// <summary>
    /// Wraps an action for the list box, which shows the value of ToString.
    /// </summary>
    public class ActionsListBoxItem
    {
        public jalsaRen.Core.Xml.Actions.Action Action;
        public ActionsListBoxItem(jalsaRen.Core.Xml.Actions.Action action)
        {
            Action = action;
        }
        /// <summary>
        /// Shows the action's Name, or its Type when Name is null or empty.
        /// </summary>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Action.Name))
            {
                return Action.Name;
            }
            return Action.Type;
        }
    }
    #endregion
}
