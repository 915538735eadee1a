/*
 * Wizard page where the user picks an action's type, description and ExecuteOnlyOnce flag, and the
 * role groups for each completion level, which Save writes back to DataStore.Action. Three string
 * lists hold the group names per level, with "*" standing for all groups. actionGroups keeps
 * references to those lists in the same order as the completion combo's items, with CanIgnore
 * inserted at the front only for some types. Initialize fills the group checklist from role groups
 * in the database, Load copies the stored action into the lists, and Save rebuilds
 * ActionRelevantList from them. Changing the type refreshes the level combo, changing the level
 * redraws the checklist from that level's list, and user clicks in the checklist edit the selected
 * level's list. The isLoaded flag separates those clicks from the page's own check changes, and
 * NextPage picks the following page from the type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Controls;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class ActionSelectPage : WizardPage
    {
        /// <summary>
        /// Stored in a level's list in place of group names to mean all groups. It is also shown as
        /// the first checklist entry whenever at least one role group exists.
        /// </summary>
        private const string ALL_GROUPS_PLACEHOLDER = "*";

        /// <summary>
        /// Only these types let the user set ExecuteOnlyOnce.
        /// </summary>
        private readonly List<string> executeOnlyOnceActions = new List<string> { "CreateRelation", "CreateTask", "SendEmail" };
        /// <summary>
        /// Only these types offer the CanIgnore completion level.
        /// </summary>
        private readonly List<string> canIgnoreCompletionActions = new List<string> { "AreEqual", "DatabaseFieldIsNotEmpty", "CheckPresenceOfRelation" };
        private readonly List<string> groupsDatasource = new List<string>();
        /// <summary>
        /// References to the level lists in the order of cmbCompletion's items, so a combo index
        /// selects its list directly. The order is CannotIgnore, DoNothing, or CanIgnore,
        /// CannotIgnore, DoNothing once RefreshCompletionComboBox has inserted canIgnore at index
        /// 0. The entries are the same list objects as the fields below, so a change made through
        /// either is seen by both.
        /// </summary>
        private readonly List<List<string>> actionGroups = new List<List<string>>(3);
        /// <summary>
        /// Group names or "*" for each completion level. A group name should appear in at most one
        /// of the three lists, which lstCompletion_ItemCheck enforces by asking the user before
        /// moving a group.
        /// </summary>
        private readonly List<string> canIgnore = new List<string>();
        private readonly List<string> cannotIgnore = new List<string>();
        private readonly List<string> doNothing = new List<string>();
        /// <summary>
        /// Position of cannotIgnore in actionGroups: 0 without CanIgnore and 1 with it.
        /// RefreshCompletionComboBox recomputes it, and it marks the level that must keep "*".
        /// </summary>
        private int defaultIndex;
        /// <summary>
        /// True while CheckGroupListItems changes check states. While it is set,
        /// lstCompletion_ItemCheck ignores those changes and UnselectAllGroups does not give "*"
        /// back to the default level.
        /// </summary>
        private bool isLoaded;

        private ComboBoxEdit cmbActions;
        private TextEdit txtDescription;
        private CompletionLevelComboBoxEdit cmbCompletion;
        private GroupsCheckedListBox lstCompletion;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox cboExecuteOnlyOnce;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private IContainer components;

        public ActionSelectPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When changeActionEnabled is false, the type combo is locked. Each name in
        /// availableActions becomes one combo item, and Load later matches stored types against the
        /// Type of these items.
        /// </summary>
        public ActionSelectPage(bool changeActionEnabled, IList<string> availableActions)
            : this()
        {
            cmbActions.Enabled = changeActionEnabled;
            foreach (string actionName in availableActions)
            {
                cmbActions.Properties.Items.Add(new ActionTypeComboBoxItem(actionName));
            }

            cmbCompletion.Properties.Items.AddRange(new object[]
            {
                this.GetResourceString("CannotIgnore"),
                this.GetResourceString("DoNothing"),
            });

            // Without CanIgnore the order is CannotIgnore, DoNothing, the same as the combo items
            // added above.
            actionGroups.Add(cannotIgnore);
            actionGroups.Add(doNothing);
        }

        public override string HelpUrl
        {
            get { return "https://kb.product-docs.example/documentation/5-administration-application/5-11-workflow-diagrams/definition-and-editing-of-actions-within-a-flow-between-workflows"; }
        }

        public override string PageName
        {
            get { return "ActionSelectPage"; }
        }

        public override string HeaderText
        {
            get { return this.GetResourceString("ActionSelectActionTypeHeaderText"); }
        }

        public override string WizardTitleText
        {
            // The title is null when CurrentAction is null.
            get { return CurrentAction?.Name; }
        }

        public override bool ValidationHasOwnErrorMessage
        {
            get { return true; }
        }

        public override bool Validate()
        {
            // An action type is required before the wizard can move on. The warning is shown here,
            // which is why ValidationHasOwnErrorMessage returns true.
            if (cmbActions.SelectedItem == null)
            {
                cmbActions.Focus();
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnActionTypeIsNotSet"), this);
                return false;
            }

            return true;
        }

        public override void Initialize()
        {
            // Only groups flagged as roles are offered. ItemGUID and FileAs are the only columns
            // requested.
            DbQueryParameter[] sqlParameters = new DbQueryParameter("@IsRole", true).ConvertToArray();
            var groups = Connection.SearchItems(new[] { "ItemGUID", "FileAs" }, "IsRole = @IsRole", "Groups", sqlParameters);
            if (!groups.IsEmpty())
            {
                // "*" is added only when at least one role group exists, and it always comes
                // first. Items are matched by Value, so "*" must not clash with a group's FileAs.
                lstCompletion.Items.Add(new CheckedListBoxItem(ALL_GROUPS_PLACEHOLDER));

                // Groups are listed by FileAs using the current culture's string comparison.
                var orderedItems = groups.OrderBy(x => x.FileAs, AdministrationPageBase.CurrentCultureStringComparer);

                foreach (var group in orderedItems)
                {
                    // Each entry's Value is the group's FileAs text, the same string that is kept
                    // in the level lists and saved as RoleGroup. Entries start unchecked.
                    lstCompletion.Items.Add(new CheckedListBoxItem(group["FileAs"], false));
                }
            }

            lstCompletion.Initialize(Connection);
            cmbCompletion.Initialize(Connection);
            base.Initialize();
        }

        /// <summary>
        /// Gives "*" to the level at index and takes it from every other level, since only one
        /// level may cover all groups. Individual groups are unchecked and disabled while "*" is
        /// active.
        /// </summary>
        private bool SelectAllGroups(int index)
        {
            // Example without CanIgnore, where defaultIndex is 0: checking "*" while DoNothing
            // (index 1) is selected reduces DoNothing to just "*". It also empties CannotIgnore if
            // that list held "*".
            for (int i = 0; i < actionGroups.Count; i++)
            {
                var action = actionGroups[i];

                if (i == index)
                {
                    if (!action.Contains(ALL_GROUPS_PLACEHOLDER))
                    {
                        // Any named groups of this level are dropped when the level takes "*".
                        action.Clear();
                        action.Add(ALL_GROUPS_PLACEHOLDER);
                    }

                    foreach (CheckedListBoxItem item in lstCompletion.Items)
                    {
                        if (item.Value as string == ALL_GROUPS_PLACEHOLDER)
                        {
                            item.CheckState = CheckState.Checked;
                            // The "*" entry of the default level stays checked and disabled, so
                            // the user cannot clear it there. On other levels it can still be
                            // unchecked.
                            if (index == defaultIndex)
                            {
                                item.Enabled = false;
                            }
                        }
                        else
                        {
                            item.CheckState = CheckState.Unchecked;
                            item.Enabled = false;
                        }
                    }
                }
                else
                {
                    if (action.Contains(ALL_GROUPS_PLACEHOLDER))
                    {
                        action.Clear();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Takes "*" from the level at index and enables every entry again so groups can be picked
        /// one by one.
        /// </summary>
        private void UnselectAllGroups(int index)
        {
            // Example without CanIgnore: a user unchecking "*" while DoNothing (index 1) is
            // selected empties DoNothing. It also gives "*" back to CannotIgnore at defaultIndex
            // 0, so some level still covers all groups.
            for (int i = 0; i < actionGroups.Count; i++)
            {
                var action = actionGroups[i];

                if (i == index)
                {
                    if (action.Contains(ALL_GROUPS_PLACEHOLDER))
                    {
                        action.Clear();
                    }

                    foreach (CheckedListBoxItem item in lstCompletion.Items)
                    {
                        // Every entry, "*" included, is unchecked here. CheckGroupListItems then
                        // checks the selected level's groups again.
                        item.CheckState = CheckState.Unchecked;
                        item.Enabled = true;
                    }
                }
                else if (i == defaultIndex && !isLoaded && !action.Contains(ALL_GROUPS_PLACEHOLDER))
                {
                    // This step is skipped while isLoaded is set, so merely displaying a level
                    // without "*" does not change the default level.
                    action.Clear();
                    action.Add(ALL_GROUPS_PLACEHOLDER);
                }
            }
        }

        public override void Load()
        {
            // The lists are emptied first because Load can run again on the same page, and old
            // entries would mix into the new action.
            canIgnore.Clear();
            cannotIgnore.Clear();
            doNothing.Clear();

            Xml.Actions.Action action = DataStore.Action;

            if (action != null)
            {
                // A stored type not present in the combo leaves type null. IndexOf then gives -1
                // and nothing is selected.
                var type = cmbActions.Properties.Items.Cast<ActionTypeComboBoxItem>().FirstOrDefault(x => x.Type == action.Type);
                // Setting the index raises cmbActions_SelectedIndexChanged when the index changes,
                // which refreshes the CanIgnore level while the lists are still empty. The final
                // SetSelectedIndexOnCompletionComboBox call picks the level again once the lists
                // are filled.
                cmbActions.SelectedIndex = cmbActions.Properties.Items.IndexOf(type);
                txtDescription.Text = action.Name;
                // This is set after the type, so the handler's clearing of the box for types
                // outside executeOnlyOnceActions does not replace the stored value.
                cboExecuteOnlyOnce.Checked = action.ExecuteOnlyOnce;

                foreach (var completion in action.ActionRelevantList)
                {
                    switch (completion.CompletionLevel)
                    {
                        case CompletionLevel.CannotIgnore:
                            cannotIgnore.Add(completion.RoleGroup);
                            break;
                        // CanIgnore entries are kept only for types in canIgnoreCompletionActions.
                        // For other types they are dropped and are gone from the action after the
                        // next Save.
                        case CompletionLevel.CanIgnore:
                            if (canIgnoreCompletionActions.Contains(action.Type))
                            {
                                canIgnore.Add(completion.RoleGroup);
                            }
                            break;
                        case CompletionLevel.DoNothing:
                            doNothing.Add(completion.RoleGroup);
                            break;
                        // Any other completion level stops loading with an exception.
                        default:
                            throw new NotImplementedException("GroupRole " + completion.RoleGroup + " is not implemented.");
                    }
                }
            }
            else if (cmbActions.Properties.Items.Count > 0)
            {
                // A new action starts with the first available type.
                cmbActions.SelectedIndex = 0;
            }
            // With no "*" in any level after loading, CannotIgnore gets it, so groups not listed
            // must complete the action by default. A new action starts this way too.
            if (!cannotIgnore.Contains(ALL_GROUPS_PLACEHOLDER) && !canIgnore.Contains(ALL_GROUPS_PLACEHOLDER) && !doNothing.Contains(ALL_GROUPS_PLACEHOLDER))
            {
                cannotIgnore.Add(ALL_GROUPS_PLACEHOLDER);
            }
            // Example: a new action of a type without CanIgnore ends with cannotIgnore holding
            // only "*", so index 0 is selected.
            SetSelectedIndexOnCompletionComboBox();
        }

        public override void Save()
        {
            // Without a selected type nothing is written, and DataStore.Action is left as it was.
            if (cmbActions.SelectedIndex < 0) return;

            // A new Action is created only when none is stored. Otherwise the stored object is
            // changed in place, and members this page does not assign keep their values.
            if (DataStore.Action == null)
            {
                DataStore.Action = new Xml.Actions.Action();
            }

            Xml.Actions.Action action = DataStore.Action;
            // The cast relies on the combo holding only ActionTypeComboBoxItem entries, as the
            // constructor adds them.
            action.Type = ((ActionTypeComboBoxItem)cmbActions.SelectedItem).Type;
            action.ExecuteOnlyOnce = cboExecuteOnlyOnce.Checked;

            action.Name = txtDescription.Text;
            // i is the next free slot. It carries over across all three loops, so each list
            // continues where the previous one ended.
            int i = 0;
            // The array is sized to the three lists taken together, because a group sits in at
            // most one of them. Example: 1 + 2 + 0 entries give a length of 3, written in the
            // order CanIgnore, CannotIgnore, DoNothing.
            action.ActionRelevantList = new ActionRelevant[canIgnore.Count + cannotIgnore.Count + doNothing.Count];

            foreach (string ignore in canIgnore)
            {
                action.ActionRelevantList[i] = new ActionRelevant();
                action.ActionRelevantList[i].RoleGroup = ignore;
                action.ActionRelevantList[i].CompletionLevel = CompletionLevel.CanIgnore;
                i++;
            }

            foreach (string cannotIgn in cannotIgnore)
            {
                action.ActionRelevantList[i] = new ActionRelevant();
                action.ActionRelevantList[i].RoleGroup = cannotIgn;
                action.ActionRelevantList[i].CompletionLevel = CompletionLevel.CannotIgnore;
                i++;
            }

            foreach (string dontN in doNothing)
            {
                action.ActionRelevantList[i] = new ActionRelevant();
                action.ActionRelevantList[i].RoleGroup = dontN;
                action.ActionRelevantList[i].CompletionLevel = CompletionLevel.DoNothing;
                i++;
            }
        }

        /// <summary>
        /// SelectedItem must not be null here, because the cast and the Type access would fail.
        /// Validate reports this same condition to the user.
        /// </summary>
        public override string NextPage()
        {
            // Picks the next wizard page from the selected type. Types not listed go straight to
            // the summary page.
            switch (((ActionTypeComboBoxItem)cmbActions.SelectedItem).Type)
            {
                case "WriteJournalEntry":
                    return "ActionJournalEntryPage";
                case "CheckPresenceOfRelation":
                    return "ActionRelationPage";
                case "DatabaseFieldIsNotEmpty":
                    return "ActionDbFieldPage";
                case "SendEmail":
                    return "ActionSendMailPage";
                case "AreEqual":
                    return "ActionAreEqualPage";
                case "LockForm":
                    return "ActionSummaryPage";
                case "LockItem":
                    return "ActionLockItemPage";
                case "SetFieldValue":
                    return "ActionSetFieldValuePage";
                case "SetItemOwner":
                    return "ActionSetItemOwner";
                case "CreateTask":
                    return "ActionCreateTaskPage";
                case "CreateRelation":
                    return "ActionCreateRelation";
                default:
                    return "ActionSummaryPage";
            }
        }

        /// <summary>
        /// Redraws the checklist whenever the selected completion level changes.
        /// </summary>
        private void cmbCompletion_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckGroupListItems();
        }

        private void CheckGroupListItems()
        {
            // isLoaded is set for the whole method so that the check state changes made here do
            // not reach lstCompletion_ItemCheck and edit the group lists as if the user had
            // clicked.
            isLoaded = true;
            // SelectedIndex is used directly as an index into actionGroups. A valid selection is
            // therefore required, and the combo items and actionGroups must keep the same order
            // and length.
            int index = cmbCompletion.SelectedIndex;
            var selectedGroup = actionGroups[index];

            if (selectedGroup.Contains(ALL_GROUPS_PLACEHOLDER))
            {
                SelectAllGroups(index);
            }
            else
            {
                UnselectAllGroups(index);
                // UnselectAllGroups has just cleared every entry, so only the names held by this
                // level are checked again. Matching is done on the entry's Value string.
                foreach (CheckedListBoxItem item in lstCompletion.Items)
                {
                    if (selectedGroup.Contains(item.Value as string))
                    {
                        item.CheckState = CheckState.Checked;
                    }
                }
            }

            isLoaded = false;
        }

        private void lstCompletion_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // This ignores changes made by CheckGroupListItems, so only user clicks change the
            // group lists.
            if (isLoaded) return;

            // The selected level decides which list a click edits.
            var index = cmbCompletion.SelectedIndex;
            if (lstCompletion.Items[e.Index].Value as string == ALL_GROUPS_PLACEHOLDER)
            {
                if (e.State == CheckState.Checked)
                {
                    SelectAllGroups(index);
                }
                else
                {
                    UnselectAllGroups(index);
                }
            }
            else
            {
                // list is the selected level's list, and groupName is the clicked entry's FileAs
                // text.
                var list = actionGroups[index];
                var groupName = lstCompletion.Items[e.Index].Value as string;

                if (e.State == CheckState.Checked)
                {
                    if (!list.Contains(groupName))
                    {
                        // A group may belong to only one level. If another level holds it, the
                        // user chooses to move it or keep it there, and the loop stops at the
                        // first level found.
                        bool wasAdded = true;
                        for (int i = 0; i < actionGroups.Count; i++)
                        {
                            if (i != index)
                            {
                                var action = actionGroups[i];
                                if (action.Contains(groupName))
                                {
                                    string question = string.Format(this.GetResourceString("PromptOverwriteCompletionLevel"), groupName);
                                    if (MessageBoxHelper.Ask(question, null, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        action.Remove(groupName);
                                    }
                                    else
                                    {
                                        wasAdded = false;
                                        // Unchecking here triggers ItemCheck again with the
                                        // Unchecked state. That call removes nothing, because the
                                        // group was never added to list.
                                        lstCompletion.Items[e.Index].CheckState = CheckState.Unchecked;
                                    }
                                    break;
                                }
                            }
                        }

                        if (wasAdded)
                        {
                            list.Add(lstCompletion.Items[e.Index].Value as string);
                        }
                    }
                }
                else
                {
                    // Unchecking a named group drops it from this level only; no other level gains
                    // it.
                    list.Remove(groupName);
                }
            }
        }

        private void cmbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ExecuteOnlyOnce can only be set for types in executeOnlyOnceActions. The box is
            // cleared when it is disabled so that Save does not store a stale true.
            cboExecuteOnlyOnce.Enabled = executeOnlyOnceActions.Contains((cmbActions.SelectedItem as ActionTypeComboBoxItem)?.Type);

            if (!cboExecuteOnlyOnce.Enabled)
            {
                cboExecuteOnlyOnce.Checked = false;
            }

            // This runs after the ExecuteOnlyOnce update, so the level combo and actionGroups
            // match the new type before a level is selected.
            RefreshCompletionComboBox();
        }

        /// <summary>
        /// Keeps actionGroups and the combo items in step by inserting or removing the canIgnore
        /// list and its caption together at index 0. The Contains checks stop a repeated call from
        /// adding either one twice. Example: switching from SendEmail to AreEqual gives [canIgnore,
        /// cannotIgnore, doNothing] and defaultIndex 1. Switching back removes canIgnore from both,
        /// and defaultIndex becomes 0.
        /// </summary>
        private void RefreshCompletionComboBox()
        {
            var canIgnoreName = this.GetResourceString("CanIgnore");
            if (canIgnoreCompletionActions.Contains((cmbActions.SelectedItem as ActionTypeComboBoxItem)?.Type))
            {
                if (!actionGroups.Contains(canIgnore))
                {
                    actionGroups.Insert(0, canIgnore);
                }
                if (!cmbCompletion.Properties.Items.Contains(canIgnoreName))
                {
                    cmbCompletion.Properties.Items.Insert(0, canIgnoreName);
                }
            }
            else
            {
                if (actionGroups.Contains(canIgnore))
                {
                    actionGroups.Remove(canIgnore);
                }
                if (cmbCompletion.Properties.Items.Contains(canIgnoreName))
                {
                    cmbCompletion.Properties.Items.Remove(canIgnoreName);
                }
            }
            defaultIndex = actionGroups.IndexOf(cannotIgnore);
            SetSelectedIndexOnCompletionComboBox();
        }

        private void SetSelectedIndexOnCompletionComboBox()
        {
            // The indices follow the combo layout. With CanIgnore present the order is CanIgnore,
            // CannotIgnore, DoNothing. Without it the order is CannotIgnore, DoNothing. The first
            // level that holds any group is selected.
            if (canIgnoreCompletionActions.Contains((cmbActions.SelectedItem as ActionTypeComboBoxItem)?.Type))
            {
                // Example: for AreEqual with canIgnore empty and cannotIgnore holding "*", index 1
                // (CannotIgnore) is selected.
                if (canIgnore.Count != 0)
                {
                    cmbCompletion.SelectedIndex = 0;
                }
                else if (cannotIgnore.Count != 0)
                {
                    cmbCompletion.SelectedIndex = 1;
                }
                else
                {
                    // When the earlier levels are empty, DoNothing is chosen even if it is empty
                    // too.
                    cmbCompletion.SelectedIndex = 2;
                }
            }
            else
            {
                if (cannotIgnore.Count != 0)
                {
                    cmbCompletion.SelectedIndex = 0;
                }
                else
                {
                    // Without CanIgnore, an empty cannotIgnore leads to DoNothing whatever that
                    // list holds.
                    cmbCompletion.SelectedIndex = 1;
                }
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created parts such as layoutConverter1. It is disposed
            // only when disposing is true, that is on an explicit Dispose and not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbActions = new DevExpress.XtraEditors.ComboBoxEdit();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.txtDescription = new DevExpress.XtraEditors.TextEdit();
            this.cboExecuteOnlyOnce = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.lstCompletion = new jalsaRen.Core.Administration.Pages.WorkflowPage.Controls.GroupsCheckedListBox();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem6 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            this.cmbCompletion = new jalsaRen.Core.Administration.Pages.WorkflowPage.Controls.CompletionLevelComboBoxEdit();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.cmbActions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboExecuteOnlyOnce.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstCompletion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCompletion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbActions
            // 
            this.cmbActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbActions.Location = new System.Drawing.Point(113, 2);
            this.cmbActions.Name = "cmbActions";
            this.cmbActions.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbActions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbActions.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbActions.Size = new System.Drawing.Size(369, 20);
            this.cmbActions.StyleController = this.LayoutControl;
            this.cmbActions.TabIndex = 0;
            this.cmbActions.SelectedIndexChanged += new System.EventHandler(this.cmbActions_SelectedIndexChanged);
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.cmbCompletion);
            this.LayoutControl.Controls.Add(this.txtDescription);
            this.LayoutControl.Controls.Add(this.cmbActions);
            this.LayoutControl.Controls.Add(this.cboExecuteOnlyOnce);
            this.LayoutControl.Controls.Add(this.lstCompletion);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(584, 239, 250, 350);
            this.LayoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.LayoutControl.Root = this.layoutControlGroup1;
            this.LayoutControl.Size = new System.Drawing.Size(484, 307);
            this.LayoutControl.TabIndex = 6;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(113, 49);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(369, 20);
            this.txtDescription.StyleController = this.LayoutControl;
            this.txtDescription.TabIndex = 2;
            // 
            // cboExecuteOnlyOnce
            // 
            this.cboExecuteOnlyOnce.Location = new System.Drawing.Point(113, 26);
            this.cboExecuteOnlyOnce.Name = "cboExecuteOnlyOnce";
            this.cboExecuteOnlyOnce.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.cboExecuteOnlyOnce.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cboExecuteOnlyOnce.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.cboExecuteOnlyOnce.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.cboExecuteOnlyOnce.Properties.Caption = "";
            this.cboExecuteOnlyOnce.Size = new System.Drawing.Size(369, 19);
            this.cboExecuteOnlyOnce.StyleController = this.LayoutControl;
            this.cboExecuteOnlyOnce.TabIndex = 1;
            this.cboExecuteOnlyOnce.Translate = "";
            // 
            // lstCompletion
            // 
            this.lstCompletion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstCompletion.CheckOnClick = true;
            this.lstCompletion.Location = new System.Drawing.Point(113, 97);
            this.lstCompletion.Name = "lstCompletion";
            this.lstCompletion.Size = new System.Drawing.Size(369, 208);
            this.lstCompletion.StyleController = this.LayoutControl;
            this.lstCompletion.TabIndex = 4;
            this.lstCompletion.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.lstCompletion_ItemCheck);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(484, 307);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtDescription;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 47);
            this.layoutControlItem2.Name = "txtDescriptionitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(484, 24);
            this.layoutControlItem2.Text = "DescriptionField";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(108, 13);
            this.layoutControlItem2.Translate = "DescriptionField";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.cmbActions;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "cmbActionsitem";
            this.layoutControlItem3.Size = new System.Drawing.Size(484, 24);
            this.layoutControlItem3.Text = "ActionTypeField";
            this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(108, 13);
            this.layoutControlItem3.Translate = "ActionTypeField";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.cboExecuteOnlyOnce;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem5.Name = "cboExecuteOnlyOnceitem";
            this.layoutControlItem5.Size = new System.Drawing.Size(484, 23);
            this.layoutControlItem5.Text = "ExecuteOnlyOnceField";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(108, 13);
            this.layoutControlItem5.Translate = "ExecuteOnlyOnceField";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lstCompletion;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 95);
            this.layoutControlItem6.Name = "lstCompletionitem";
            this.layoutControlItem6.Size = new System.Drawing.Size(484, 212);
            this.layoutControlItem6.Text = " ";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(108, 13);
            // 
            // cmbCompletion
            // 
            this.cmbCompletion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCompletion.Location = new System.Drawing.Point(113, 73);
            this.cmbCompletion.Name = "cmbCompletion";
            this.cmbCompletion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCompletion.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbCompletion.Size = new System.Drawing.Size(369, 20);
            this.cmbCompletion.StyleController = this.LayoutControl;
            this.cmbCompletion.TabIndex = 3;
            this.cmbCompletion.SelectedIndexChanged += new System.EventHandler(this.cmbCompletion_SelectedIndexChanged);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cmbCompletion;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 71);
            this.layoutControlItem1.Name = "cmbCompletionitem";
            this.layoutControlItem1.Size = new System.Drawing.Size(484, 24);
            this.layoutControlItem1.Text = "Completion level:";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(108, 13);
            this.layoutControlItem1.Translate = "CompletionLevelField";
            // 
            // ActionSelectPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "ActionSelectPage";
            this.Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)(this.cmbActions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboExecuteOnlyOnce.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstCompletion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCompletion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
