/*
 * Multi-select report parameter backed by a CheckedComboBoxEdit bound to a DataTable. valueField
 * supplies the item values, labelField supplies their captions, and a row whose value is null
 * supplies the caption shown when nothing is checked. The constructor looks up each default string
 * among the items and reports through isDefaultValueMissing whether any was absent. EditValue is
 * read back as a string array of the checked values. Editor changes are passed on only while the
 * popup is closed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Reports.ParameterControls
{
    [ComVisible(false)]
    public class ParameterCheckedComboBoxEdit : ParameterBase, IComboParameterControl, IParameterControl
    {
        /// <summary>
        /// Holds the last value passed on through EditValueChanged. It is compared by reference
        /// before the event is raised again.
        /// </summary>
        object lastEditValue;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cmbParameter;
        
        /// <summary>
        /// Инициализирует новый экземпляр класса ParameterCheckedComboBoxEdit.
        /// </summary>
        public ParameterCheckedComboBoxEdit(string prompt, DataTable dataTable, string valueField, string labelField, object defaultValue, out bool isDefaultValueMissing)
            : base()
        {
            InitializeComponent();

            // The flag is assigned first because the out parameter must be set before the early
            // return below.
            isDefaultValueMissing = false;
            Text = prompt;
            cmbParameter.Properties.DataSource = dataTable;
            cmbParameter.Properties.ValueMember = valueField;
            cmbParameter.Properties.DisplayMember = labelField;
            cmbParameter.EditValueChanged += cmbParameter_EditValueChanged;
            // This runs after the bindings are set. It takes the label of the row whose value
            // column is null, or an empty string.
            cmbParameter.Properties.NullText = GetNullText(dataTable, valueField, labelField);
            // Checked captions are joined with ';' in the editor text.
            cmbParameter.Properties.SeparatorChar = ';';
            // Only a string array counts as a default. Null, another type or an empty array leaves
            // nothing checked.
            var strings = defaultValue as string[];
            if (strings == null || strings.Length == 0)
                return;

            var items = cmbParameter.Properties.GetItems();
            foreach (var value in strings)
            {
                // Each string is converted with ChangeType to the value column's DataType, so it
                // can match the item values.
                var convertedValue = ((object)value).ChangeType(dataTable.Columns[valueField].DataType);
                // A missing value sets the flag, but the loop carries on, so the remaining
                // defaults are still checked.
                if (!items.Contains(convertedValue))
                    isDefaultValueMissing = true;
                else
                    items[convertedValue].CheckState = CheckState.Checked;
            }
        }

        public override object EditValue
        {
            // The array is built anew from the checked items on each read, with each value turned
            // into its string form. An empty selection gives an empty array.
            get { return cmbParameter.Properties.Items.GetCheckedValues().Select(x => x.ToString()).ToArray(); }
            protected set { cmbParameter.EditValue = value; }
        }

        public override string EditText
        {
            get { return cmbParameter.Text; }
        }

        public override bool Nullable { get; set; }

        public DataTable DataSource
        {
            get { return (DataTable)cmbParameter.Properties.DataSource; }
            // Replacing the table keeps the value and display members and recomputes the null
            // caption.
            set
            {
                cmbParameter.Properties.DataSource = value;
                cmbParameter.Properties.NullText = GetNullText(value, cmbParameter.Properties.ValueMember, cmbParameter.Properties.DisplayMember);
                // A current value that the new source cannot display is cleared.
                if (cmbParameter.EditValue != null && cmbParameter.Properties.GetDisplayText(cmbParameter.EditValue) == null)
                    cmbParameter.EditValue = null;
            }
        }

        /// <summary>
        /// For example, with valueField "Id", labelField "Name" and a row whose Id is null and Name
        /// is "All", the filter "Id IS NULL" matches that row and returns "All". With no table or
        /// no such row, the result is empty. If several rows match, the first one is used.
        /// </summary>
        private string GetNullText(DataTable dataTable, string valueField, string labelField)
        {
            if (dataTable == null)
                return string.Empty;

            var rows = dataTable.Select(valueField + " IS NULL");
            if (rows.IsEmpty())
                return string.Empty;
            return Convert.ToString(rows[0][labelField]);
        }

        private void cmbParameter_EditValueChanged(object sender, System.EventArgs e)
        {
            // Clicks made while the popup is open are not passed on one by one.
            if (cmbParameter.IsPopupOpen)
                return;

            var editValue = EditValue;
            // This is a reference comparison of the two objects.
            if (lastEditValue == editValue)
                return;

            lastEditValue = editValue;
            InvokeEditValueChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmbParameter = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbParameter
            // 
            this.cmbParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbParameter.Location = new System.Drawing.Point(0, 0);
            this.cmbParameter.MinimumSize = new System.Drawing.Size(120, 20);
            this.cmbParameter.Name = "cmbParameter";
            this.cmbParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbParameter.Size = new System.Drawing.Size(255, 20);
            this.cmbParameter.TabIndex = 0;
            // 
            // ParameterCheckedComboBoxEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmbParameter);
            this.Name = "ParameterCheckedComboBoxEdit";
            this.Size = new System.Drawing.Size(255, 20);
            ((System.ComponentModel.ISupportInitialize)(this.cmbParameter.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Re-implemented because the class lists IParameterControl again. Both members forward to
        /// the control's own Location and Name.
        /// </summary>
        Point IParameterControl.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        string IParameterControl.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
    }
}
