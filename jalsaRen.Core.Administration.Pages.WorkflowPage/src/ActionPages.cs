/*
 * Builds the wizard pages that edit the fields of one workflow action. Each page adds its labelled
 * controls in its constructor through the shared base, which stacks them downwards by tracking the
 * next free top position. The wizard calls Load to copy values from DataStore.Action into the
 * controls and Save to copy them back; both do nothing when no action is set. Validate decides
 * whether the page may be left, and every page leads to the summary page next. The journal page
 * fills a static table of journal types in Initialize, and Load and Save use that table to map
 * between the stored guid text and the selected combo item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Common layout of the simple action pages: a column of labelled text boxes, each bound to one
    /// field of the action.
    /// </summary>
    public abstract class ActionTextFieldsPage : WizardPage
    {
        /// <summary>
        /// Top of the next label. Each added field moves it below the new control plus an 8 pixel
        /// gap, so fields appear in the order they are added.
        /// </summary>
        private int nextTop = 12;

        /// <summary>
        /// Adds a label and a text box under the previous field and returns the box for the caller
        /// to keep. The label falls back to the key itself when no resource string is found.
        /// Example: a multiline box added first sits at 12 + 18 = 30 and is 60 high, so the next
        /// label starts at 30 + 60 + 8 = 98.
        /// </summary>
        protected TextBox AddTextBox(string labelResourceKey, bool multiline = false)
        {
            var label = new Label { Text = this.GetResourceString(labelResourceKey) ?? labelResourceKey, AutoSize = true, Left = 12, Top = nextTop };
            var textBox = new TextBox { Left = 12, Top = nextTop + 18, Width = 400, Multiline = multiline, Height = multiline ? 60 : 22, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            nextTop = textBox.Bottom + 8;
            Controls.Add(label);
            Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Same placement as AddTextBox, for a list whose entries can only be picked, not typed.
        /// </summary>
        protected ComboBox AddComboBox(string labelResourceKey)
        {
            var label = new Label { Text = this.GetResourceString(labelResourceKey) ?? labelResourceKey, AutoSize = true, Left = 12, Top = nextTop };
            var comboBox = new ComboBox { Left = 12, Top = nextTop + 18, Width = 400, DropDownStyle = ComboBoxStyle.DropDownList };
            nextTop = comboBox.Bottom + 8;
            Controls.Add(label);
            Controls.Add(comboBox);
            return comboBox;
        }

        public override string HelpUrl => null;

        /// <summary>
        /// A page's name is its runtime class name, in the same form as the name NextPage returns.
        /// </summary>
        public override string PageName => GetType().Name;

        /// <summary>
        /// Null when there is no current action.
        /// </summary>
        public override string WizardTitleText => CurrentAction?.Name;

        public override string NextPage()
        {
            return "ActionSummaryPage";
        }
    }

    /// <summary>
    /// AreEqual action: compares an actual value with the expected one and shows a message when
    /// they differ.
    /// </summary>
    public class ActionAreEqualPage : ActionTextFieldsPage
    {
        private readonly TextBox txtActualValue;
        private readonly TextBox txtExpectedValue;
        private readonly TextBox txtNotEqualMessage;

        public ActionAreEqualPage()
        {
            txtActualValue = AddTextBox("ActualValue");
            txtExpectedValue = AddTextBox("ExpectedValue");
            txtNotEqualMessage = AddTextBox("NotEqualMessage", true);
        }

        public override string HeaderText => this.GetResourceString("ActionAreEqualHeaderText");

        /// <summary>
        /// Both compared values are required; the message may stay empty.
        /// </summary>
        public override bool Validate() => txtActualValue.Text.Length > 0 && txtExpectedValue.Text.Length > 0;

        /// <summary>
        /// Copies the stored values into the boxes; with no action the boxes keep whatever they
        /// held.
        /// </summary>
        public override void Load()
        {
            if (DataStore.Action == null) return;
            txtActualValue.Text = DataStore.Action.ActualValue;
            txtExpectedValue.Text = DataStore.Action.ExpectedValue;
            txtNotEqualMessage.Text = DataStore.Action.NotEqualMessage;
        }

        /// <summary>
        /// Writes every box back, so an empty box stores an empty string rather than keeping the
        /// old value.
        /// </summary>
        public override void Save()
        {
            if (DataStore.Action == null) return;
            DataStore.Action.ActualValue = txtActualValue.Text;
            DataStore.Action.ExpectedValue = txtExpectedValue.Text;
            DataStore.Action.NotEqualMessage = txtNotEqualMessage.Text;
        }
    }

    /// <summary>
    /// SetFieldValue action: writes a new value into a database field of the item.
    /// </summary>
    public class ActionSetFieldValuePage : ActionTextFieldsPage
    {
        private readonly TextBox txtField;
        private readonly TextBox txtNewValue;

        public ActionSetFieldValuePage()
        {
            txtField = AddTextBox("DatabaseFieldToUpdate");
            txtNewValue = AddTextBox("NewValue");
        }

        public override string HeaderText => this.GetResourceString("ActionSetFieldValueHeaderText");

        /// <summary>
        /// Only the field name is required; an empty new value is allowed and is saved as an empty
        /// string.
        /// </summary>
        public override bool Validate() => txtField.Text.Length > 0;

        public override void Load()
        {
            if (DataStore.Action == null) return;
            txtField.Text = DataStore.Action.DatabaseFieldToUpdate;
            txtNewValue.Text = DataStore.Action.NewValue;
        }

        public override void Save()
        {
            if (DataStore.Action == null) return;
            DataStore.Action.DatabaseFieldToUpdate = txtField.Text;
            DataStore.Action.NewValue = txtNewValue.Text;
        }
    }

    /// <summary>
    /// LockItem action: locks the item when the given database field is set.
    /// </summary>
    public class ActionLockItemPage : ActionTextFieldsPage
    {
        private readonly TextBox txtField;

        public ActionLockItemPage()
        {
            txtField = AddTextBox("LockDatabaseField");
        }

        public override string HeaderText => this.GetResourceString("ActionLockItemHeaderText");

        public override bool Validate() => txtField.Text.Length > 0;

        public override void Load()
        {
            if (DataStore.Action == null) return;
            txtField.Text = DataStore.Action.LockDatabaseField;
        }

        public override void Save()
        {
            if (DataStore.Action == null) return;
            DataStore.Action.LockDatabaseField = txtField.Text;
        }
    }

    /// <summary>
    /// WriteJournalEntry action: writes a journal entry with a subject, a description and a type.
    /// </summary>
    public class ActionJournalEntryPage : ActionTextFieldsPage
    {
        /// <summary>
        /// Journal types by the text of their value guid (as stored in the action), with their
        /// display text; filled when the page is initialized.
        /// </summary>
        public static Dictionary<string, string> JournalTypes { get; } = new Dictionary<string, string>();

        private readonly TextBox txtSubject;
        private readonly TextBox txtDescription;
        private readonly ComboBox cmbType;

        public ActionJournalEntryPage()
        {
            txtSubject = AddTextBox("JournalEntrySubject");
            txtDescription = AddTextBox("JournalEntryDescription", true);
            cmbType = AddComboBox("JournalEntryType");
            // Items are KeyValuePair entries, so showing their Value displays the type's text
            // while the Key keeps the guid text.
            cmbType.DisplayMember = "Value";
        }

        public override string HeaderText => this.GetResourceString("ActionJournalEntryHeaderText");

        /// <summary>
        /// Rebuilds the static table and the combo items from the JournalType enumeration on every
        /// call; a missing enumeration gives an empty list. All instances share the table, so it
        /// holds whatever the most recent Initialize loaded.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            JournalTypes.Clear();
            foreach (var value in new EnumerationsManager(Connection).LoadEnumeration("JournalType") ?? new EnumValueItem[0])
            {
                // The indexer, unlike Add, lets a repeated guid replace the earlier text instead
                // of throwing.
                JournalTypes[value.ItemGuid.ToString()] = value.Text;
            }

            cmbType.Items.Clear();
            // Each pair is boxed as an object, so the combo holds the pairs themselves and Load
            // can select one by an equal pair.
            cmbType.Items.AddRange(JournalTypes.Cast<object>().ToArray());
        }

        public override bool Validate() => txtSubject.Text.Length > 0;

        public override void Load()
        {
            if (DataStore.Action == null) return;
            txtSubject.Text = DataStore.Action.JournalEntrySubject;
            txtDescription.Text = DataStore.Action.JournalEntryDescription;
            // When the stored type is not in the table, FirstOrDefault returns a default pair with
            // null key and value; no list item equals it, so the combo ends up with no selection.
            cmbType.SelectedItem = JournalTypes.FirstOrDefault(x => x.Key == DataStore.Action.JournalEntryType);
        }

        public override void Save()
        {
            if (DataStore.Action == null) return;
            DataStore.Action.JournalEntrySubject = txtSubject.Text;
            DataStore.Action.JournalEntryDescription = txtDescription.Text;
            // With nothing selected, the type is saved as an empty string.
            DataStore.Action.JournalEntryType = cmbType.SelectedItem is KeyValuePair<string, string> type ? type.Key : string.Empty;
        }
    }
}
