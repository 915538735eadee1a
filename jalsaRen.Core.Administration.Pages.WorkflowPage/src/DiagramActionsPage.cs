/*
 * A wizard page lists, adds, edits and removes the actions attached to the current flow for one
 * event type, chosen in a combo where index 0 maps to OnSaving and index 1 to OnSaved. Load and
 * the combo's change handler call ReloadActions, which takes the actions item from
 * DataStore.Actions or, when that is null, from the item store by the flow's GUID, deserializes
 * its XML into customActions and fills the list from the matching event. Every add, edit and
 * remove changes customActions and then calls Save, which serializes the tree back into
 * actionsItem and puts it in DataStore.Actions, so later reloads read that XML instead of the
 * store. DiagramActionsAfterPage differs only in its page name, header and ActionsMode text.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Controls;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Same behavior as the base page; the event type still comes from the combo selection, not
    /// from ActionsMode.
    /// </summary>
    public class DiagramActionsAfterPage : DiagramActionsPage
    {
        public override string ActionsMode
        {
            get { return "ActionsAfter"; }
        }

        #region Wizard navigation
        public override string NextPage()
        {
            return "DiagramSummaryPage";
        }
        #endregion

        #region Headers
        public override string PageName
        {
            get { return "DiagramActionsAfterPage"; }
        }

        public override string HeaderText
        {
            get { return this.GetResourceString("DiagramAfterHeaderText"); }
        }
        #endregion
    }

    public class DiagramActionsPage : WizardPage
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// In-memory event and action tree the page edits; ReloadActions and btnAdd_Click both
        /// check it for null.
        /// </summary>
        private CustomActions customActions;
        /// <summary>
        /// Item whose Xml receives the serialized customActions in Save; it is tied to the flow's
        /// GUID.
        /// </summary>
        private ActionItem actionsItem;
        private LangLabel label1;
        private ListBoxControl lstActions;
        private LangButton btnAdd;
        private LangButton btnRemove;
        private LangButton btnEdit;
        private SuppressValueChangedCheckComboBoxEdit cboSelectAction;
        private LangLabel lblSelectActionType;

        #region Constructors 
        public DiagramActionsPage()
        {
            InitializeComponent();
            this.cboSelectAction.Properties.BeginInit();
            try
            {
                // Order matters: GetSelectedActionType maps index 0 to Before and 1 to After, so
                // these two items must stay in this order.
                this.cboSelectAction.Properties.Items.AddRange(new object[] {
                    this.GetResourceString("ActionsBefore"),
                    this.GetResourceString("ActionsAfter")});
                cboSelectAction.SelectedIndex = 0;
            }
            finally
            {
                this.cboSelectAction.Properties.EndInit();
            }
        }
        #endregion

        public override string HelpUrl
        {
            get { return "https://kb.docs.example/documentation/5-administration-application/5-11-workflow-diagrams/definition-and-editing-of-actions-within-a-flow-between-workflows"; }
        }

        #region Action item details
        public virtual string ActionsMode { get { return "BeforeActions"; } }

        /// <summary>
        /// Event type the page edits, derived from the combo: Before gives OnSaving, After gives
        /// OnSaved, and an Undefined selection (any other index, such as -1) throws
        /// NotImplementedException.
        /// </summary>
        private ActionEventType EventTypeInternal
        {
            get
            {
                switch (this.GetSelectedActionType())
                {
                    case ActionType.Before:
                        return ActionEventType.OnSaving;
                    case ActionType.After:
                        return ActionEventType.OnSaved;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        #endregion

        #region Headers
        public override string PageName
        {
            get { return "DiagramActionsBeforePage"; }
        }

        public override string HeaderText
        {
            get { return this.GetResourceString("DiagramFlowActionsHeaderText"); }
        }

        public override string WizardTitleText
        {
            get { return this.DataStore.WorkflowDiagram?.Name; }
        }
        #endregion

        #region Wizard navigation
        public override string NextPage()
        {
            return "DiagramSummaryPage";
        }
        #endregion

        #region WizardPage implementation
        public override void Load()
        {
            // Without a flow there is no GUID to look actions up by, so the list is left as it is.
            if (this.DataStore.FlowItem == null)
            {
                return;
            }
            this.ReloadActions();
        }

        private void ReloadActions()
        {
            FlowItem flowItem = this.DataStore.FlowItem;

            // DataStore.Actions stays null until the first Save, so only the first load reads the
            // item store; later loads deserialize the page's own saved XML and keep its edits.
            if (this.DataStore.Actions == null)
            {
                var actionItems = this.AdministrationInterface.ItemStore.GetActions(flowItem.ItemGuid);
                // No stored actions: start a fresh item holding one empty event of the current
                // type.
                if (actionItems.IsEmpty())
                {
                    this.actionsItem = new ActionItem(flowItem.ItemGuid);
                    this.customActions = new CustomActions();
                    this.customActions.EventList = new Event[1];
                    this.customActions.EventList[0] = new Event();
                    this.customActions.EventList[0].Type = this.EventTypeInternal;
                }
                else
                {
                    // Only the first returned item is used.
                    this.actionsItem = new ActionItem(actionItems[0], flowItem.ItemGuid);
                    this.customActions = CustomActions.Load(this.actionsItem.Xml);
                }
            }
            else
            {
                this.actionsItem = this.DataStore.Actions;
                this.customActions = CustomActions.Load(this.actionsItem.Xml);
            }
            Xml.Actions.Action[] actions = null;
            if (this.customActions != null)
            {
                // The first event whose type matches wins; actions stays null if none matches or
                // if its ActionList is null.
                foreach (Event ev in this.customActions.EventList)
                {
                    if (ev.Type == this.EventTypeInternal)
                    {
                        actions = ev.ActionList;
                        break;
                    }
                }
            }
            this.WizardForm.SuppressValueChangedEvent(() => this.LoadActionsList(actions));
        }

        private void LoadActionsList(Xml.Actions.Action[] actions)
        {
            this.lstActions.Items.Clear();

            if (actions == null)
            {
                // actions branch not exist, create it
                if (this.customActions != null)
                {
                    // EventList is an array, so it is copied into a growable list, extended with
                    // an event of the current type and converted back, which gives the add handler
                    // an event to attach to.
                    ArrayList events = new ArrayList(this.customActions.EventList);
                    Event newEvent = new Event();
                    newEvent.Type = this.EventTypeInternal;
                    events.Add(newEvent);

                    this.customActions.EventList = (Event[])events.ToArray(typeof(Event));
                }
                return;
            }

            foreach (Xml.Actions.Action action in actions)
            {
                this.lstActions.Items.Add(new ActionsListBoxItem(action));
            }
        }

        /// <summary>
        /// Serializes the whole customActions tree, with the events of both types, into
        /// actionsItem.Xml and hands the item to DataStore.Actions.
        /// </summary>
        public override void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CustomActions));
            StringWriter strWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(strWriter);
            serializer.Serialize(xmlWriter, this.customActions);
            this.actionsItem.Xml = strWriter.ToString();
            this.DataStore.Actions = this.actionsItem;
        }

        /// <summary>
        /// Always passes; the page has no required input.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }
        #endregion

        #region Actions
        private void EditAction()
        {
            if (this.lstActions.SelectedItem == null)
            {
                return;
            }
            ActionsListBoxItem item = (ActionsListBoxItem)this.lstActions.SelectedItem;
            // The wizard edits a copy, so a cancelled dialog leaves the listed action unchanged.
            Xml.Actions.Action action = new Xml.Actions.Action();
            item.Action.CopyTo(action);

            using (ActionWizard form = new ActionWizard(this.AdministrationInterface, action, this.GetSelectedActionType()))
            {
                if (form.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Any dialog result other than Cancel reaches here and copies the edits onto the
            // listed action.
            action.CopyTo(item.Action);
            // Save must come before ReloadActions, which deserializes the saved XML; reloading
            // first would replace customActions and lose the edit.
            this.Save();
            // need to reload actions to update xml
            this.ReloadActions();
        }
        #endregion

        #region Control events
        /// <summary>
        /// Maps the combo index to an action type; any index other than 0 or 1, including -1 for no
        /// selection, gives Undefined.
        /// </summary>
        private ActionType GetSelectedActionType()
        {
            switch (cboSelectAction.SelectedIndex)
            {
                case 0:
                    return ActionType.Before;
                case 1:
                    return ActionType.After;
                default:
                    return ActionType.Undefined;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // No existing action is passed; the new action is read back from
            // form.DataStore.Action.
            ActionWizard form = new ActionWizard(this.AdministrationInterface, null, GetSelectedActionType());

            if (form.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // A wizard that returns OK without an action adds nothing.
            if (form.DataStore.Action == null)
            {
                return;
            }
            Xml.Actions.Action newAction = form.DataStore.Action;
            // When no tree was loaded, one is created with a single event of the current type so
            // the loop below has an event to attach to.
            this.customActions ??= new CustomActions { EventList = new[] { new Event { Type = this.EventTypeInternal } } };
            // Only the first event of the current type receives the action; Union keeps the
            // existing order and appends the new action unless an equal one is already present.
            foreach (Event ev in this.customActions.EventList)
            {
                if (ev.Type == this.EventTypeInternal)
                {
                    this.lstActions.Items.Add(new ActionsListBoxItem(newAction));
                    //Include newly create action into customActions data. 
                    ev.ActionList = (ev.ActionList == null ?
                        new[] { newAction } : ev.ActionList.Union(new[] { newAction }).ToArray());
                    break;
                }
            }
            // Written to DataStore.Actions right away so a later reload shows the new action.
            Save();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            this.EditAction();
        }

        private void lstActions_DoubleClick(object sender, EventArgs e)
        {
            this.EditAction();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstActions.SelectedItem == null)
            {
                return;
            }
            ActionsListBoxItem item = (ActionsListBoxItem)this.lstActions.SelectedItem;
            // Only the first event of the current type is changed; its array is rebuilt without
            // the selected action.
            foreach (Event ev in this.customActions.EventList)
            {
                if (ev.Type == this.EventTypeInternal)
                {
                    ArrayList list = new ArrayList(ev.ActionList);
                    // ArrayList.Remove uses Equals and drops only the first match; with no match
                    // the array comes back unchanged.
                    list.Remove(item.Action);
                    this.lstActions.Items.Remove(item);
                    ev.ActionList = (Xml.Actions.Action[])list.ToArray(typeof(Xml.Actions.Action));
                    break;
                }
            }
            Save();
        }

        private void lstActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Remove need a selection; they start disabled in the designer and follow the
            // selection from here.
            bool enable = false;
            if (this.lstActions.SelectedIndices.Count > 0)
            {
                enable = true;
            }
            Control[] controls = { this.btnEdit, this.btnRemove };
            foreach (Control control in controls)
            {
                control.Enabled = enable;
            }
        }

        private void cboSelectAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching between Before and After reloads the list from the other event of the same
            // tree.
            this.Load();
        }
        #endregion

        #region Windows Form Designer generated code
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

        /// <summary>
        /// Designer layout; the combo starts empty and gets its two items in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new LangLabel();
            this.lstActions = new ListBoxControl();
            this.btnAdd = new LangButton();
            this.btnRemove = new LangButton();
            this.btnEdit = new LangButton();
            this.cboSelectAction = new SuppressValueChangedCheckComboBoxEdit();
            this.lblSelectActionType = new LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.lstActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectAction.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(0, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ActionsList";
            this.label1.Translate = "ActionsList";
            // 
            // lstActions
            // 
            this.lstActions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstActions.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstActions.Location = new System.Drawing.Point(140, 26);
            this.lstActions.Name = "lstActions";
            this.lstActions.Size = new System.Drawing.Size(242, 281);
            this.lstActions.TabIndex = 1;
            this.lstActions.SelectedIndexChanged += new System.EventHandler(this.lstActions_SelectedIndexChanged);
            this.lstActions.DoubleClick += new System.EventHandler(this.lstActions_DoubleClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(388, 25);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(96, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "AddAction";
            this.btnAdd.Translate = "AddAction";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(388, 83);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(96, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "RemoveAction";
            this.btnRemove.Translate = "RemoveAction";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new System.Drawing.Point(388, 54);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(96, 23);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "EditAction";
            this.btnEdit.Translate = "EditAction";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // cboSelectAction
            // 
            this.cboSelectAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSelectAction.Location = new System.Drawing.Point(140, 0);
            this.cboSelectAction.Name = "cboSelectAction";
            this.cboSelectAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboSelectAction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboSelectAction.Size = new System.Drawing.Size(242, 20);
            this.cboSelectAction.TabIndex = 0;
            this.cboSelectAction.SelectedIndexChanged += new System.EventHandler(this.cboSelectAction_SelectedIndexChanged);
            // 
            // lblSelectActionType
            // 
            this.lblSelectActionType.AutoEllipsis = true;
            this.lblSelectActionType.Location = new System.Drawing.Point(0, 3);
            this.lblSelectActionType.Name = "lblSelectActionType";
            this.lblSelectActionType.Size = new System.Drawing.Size(83, 13);
            this.lblSelectActionType.TabIndex = 0;
            this.lblSelectActionType.Text = "SelectActionType";
            this.lblSelectActionType.Translate = "SelectActionType";
            // 
            // DiagramActionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSelectActionType);
            this.Controls.Add(this.cboSelectAction);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstActions);
            this.Controls.Add(this.label1);
            this.Name = "DiagramActionsPage";
            this.Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)(this.lstActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSelectAction.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
