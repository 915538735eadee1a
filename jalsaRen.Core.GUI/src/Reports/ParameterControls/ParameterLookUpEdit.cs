/*
 * Single-choice report parameter wrapping a LookUpEdit bound to a DataTable, with only the label
 * column shown, sorted ascending. The constructor converts the default to the value column's type
 * and selects it when a matching row exists; otherwise it sets isDefaultValueMissing. Change
 * notices come from two paths: EditValueChanged while the popup is closed, and a normal popup
 * close. Both go through a private InvokeEditValueChanged that raises the base event only when the
 * value is not the object last reported. Display and null captions are looked up in the table with
 * DataTable.Select filters.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using jalsaRen.Core.Extensions;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.GUI.Reports.ParameterControls
{
    [ComVisible(false)]
    public class ParameterLookUpEdit : ParameterBase, IComboParameterControl, IParameterControl
    {
        /// <summary>
        /// Backing field for Nullable, copied into the editor's AllowNullInput.
        /// </summary>
        bool nullable;
        /// <summary>
        /// Holds the last value passed on, so the two notification paths do not report the same
        /// value twice.
        /// </summary>
        object lastEditValue;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LookUpEdit lukParameter;

        /// <summary>
        /// Инициализирует новый экземпляр класса ParameterLookUpEdit.
        /// </summary>
        public ParameterLookUpEdit(string prompt, DataTable dataTable, string valueField, string labelField, object defaultValue, out bool isDefaultValueMissing)
            : base()
        {
            InitializeComponent();
            
            Text = prompt;
            lukParameter.Properties.DataSource = dataTable;
            lukParameter.Properties.ValueMember = valueField;
            lukParameter.Properties.DisplayMember = labelField;
            // Both columns are 150 wide. The value column is added hidden, and the label column is
            // visible and sorted ascending.
            lukParameter.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo(valueField, "", 150, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, ColumnSortOrder.None),
                new LookUpColumnInfo(labelField, "", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, ColumnSortOrder.Ascending)});
            // Computed only after the bindings are set, because it reads the value and label
            // columns of the table.
            lukParameter.Properties.NullText = GetNullText(dataTable, valueField, labelField);

            isDefaultValueMissing = false;
            // A null default leaves the editor empty and is not counted as missing.
            if (defaultValue != null)
            {
                // The default is converted to the value column's DataType, so the filter and the
                // stored key use the column's type.
                defaultValue = defaultValue.ChangeType(dataTable.Columns[valueField].DataType);
                // Single quotes are doubled for the filter syntax. For example, with valueField
                // "Code", a default of O'Brien gives the filter Code = 'O''Brien'.
                var defaultRows = dataTable.Select($"{valueField} = '{Convert.ToString(defaultValue).Replace("'", "''")}'");
                // An unknown key sets the flag and leaves the editor empty instead of holding a
                // value that is not in the table.
                if (defaultRows.IsEmpty())
                    isDefaultValueMissing = true;
                else
                    lukParameter.EditValue = defaultValue;
            }

            // Handlers are attached after the default is set, so construction raises no
            // notification.
            lukParameter.Closed += lukParameter_Closed;
            lukParameter.EditValueChanged += lukParameter_EditValueChanged;
        }

        public override bool Nullable
        {
            get { return nullable; }
            set
            {
                nullable = value;
                // The flag is copied into AllowNullInput, so the user can clear the choice only
                // when the control is nullable.
                lukParameter.Properties.AllowNullInput = value ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            }
        }

        public override object EditValue
        {
            get { return lukParameter.EditValue; }
            protected set { lukParameter.EditValue = value; }
        }

        public override string EditText
        {
            get { return GetEditText(); }
        }

        public DataTable DataSource
        {
            get { return (DataTable)lukParameter.Properties.DataSource; }
            // Replacing the table keeps the value and display members and recomputes the null
            // caption.
            set
            {
                lukParameter.Properties.DataSource = value;
                lukParameter.Properties.NullText = GetNullText(value, lukParameter.Properties.ValueMember, lukParameter.Properties.DisplayMember);
                // If GetDataSourceRowByKeyValue finds no row for the current key in the new table,
                // the value is cleared.
                if (lukParameter.EditValue != null && lukParameter.Properties.GetDataSourceRowByKeyValue(lukParameter.EditValue) == null)
                    lukParameter.EditValue = null;
            }
        }

        /// <summary>
        /// This falls back to the editor's Text when there is no DataTable or no matching row. For
        /// example, EditValue 3 with ValueMember "Id" builds the filter Id = '3' and returns that
        /// row's DisplayMember cell. A null value builds Id IS NULL, so the null row's label is
        /// returned.
        /// </summary>
        private string GetEditText()
        {
            var dataSource = lukParameter.Properties.DataSource as DataTable;
            if (dataSource == null)
                return lukParameter.Text;

            var valueMember = lukParameter.Properties.ValueMember;
            var displayMember = lukParameter.Properties.DisplayMember;
            var valueText = lukParameter.EditValue == null ? "IS NULL" : $"= '{Convert.ToString(lukParameter.EditValue).Replace("'", "''")}'";
            var rows = dataSource.Select($"{valueMember} {valueText}");
            if (rows.IsEmpty())
                return lukParameter.Text;

            return Convert.ToString(rows[0][displayMember]);
        }

        /// <summary>
        /// For example, with valueField "Id" and a row whose Id is null and whose label is "All",
        /// the result is "All". With no table or no such row, the result is an empty string.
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

        private void lukParameter_Closed(object sender, ClosedEventArgs e)
        {
            // Only a normal close passes the value on. A popup closed any other way reports
            // nothing.
            if (e.CloseMode == PopupCloseMode.Normal)
                InvokeEditValueChanged();
        }

        private void lukParameter_EditValueChanged(object sender, System.EventArgs e)
        {
            // While the popup is open, changes wait until the popup closes through the Closed
            // handler.
            if (lukParameter.IsPopupOpen)
                return;
            InvokeEditValueChanged();
        }

        /// <summary>
        /// This has the same name as the base method, so calls inside this class reach this
        /// duplicate check first. base.InvokeEditValueChanged then raises the event.
        /// </summary>
        private void InvokeEditValueChanged()
        {
            // Reference comparison: when Closed and EditValueChanged both see the same stored
            // value object, only the first raises the event.
            if (lastEditValue == EditValue)
                return;

            lastEditValue = EditValue;
            base.InvokeEditValueChanged();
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
            this.lukParameter = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.lukParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lukParameter
            // 
            this.lukParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lukParameter.Location = new System.Drawing.Point(0, 0);
            this.lukParameter.MinimumSize = new System.Drawing.Size(120, 20);
            this.lukParameter.Name = "lukParameter";
            this.lukParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lukParameter.Properties.DisplayMember = "Caption";
            this.lukParameter.Properties.DropDownRows = 10;
            this.lukParameter.Properties.NullText = "";
            this.lukParameter.Properties.ValueMember = "Value";
            this.lukParameter.Size = new System.Drawing.Size(255, 20);
            this.lukParameter.TabIndex = 0;
            // 
            // ParameterLookUpEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lukParameter);
            this.Name = "ParameterLookUpEdit";
            this.Size = new System.Drawing.Size(255, 20);
            ((System.ComponentModel.ISupportInitialize)(this.lukParameter.Properties)).EndInit();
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
