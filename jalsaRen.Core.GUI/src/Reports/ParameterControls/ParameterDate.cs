/*
 * Date report parameter wrapping a DateEdit. The default date, or null, goes into the editor's
 * EditValue, and EditText is the editor's displayed text. Nullable switches whether the editor
 * accepts an empty value. Every EditValueChanged from the editor is passed on as this control's
 * EditValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.GUI.Reports.ParameterControls
{
    [ComVisible(false)]
    public class ParameterDate : ParameterBase
    {
        /// <summary>
        /// Backing field for Nullable. The editor's AllowNullInput is derived from it in the
        /// setter.
        /// </summary>
        bool nullable;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.DateEdit dtpParameter;

        /// <summary>
        /// Инициализирует новый экземпляр класса ParameterDate.
        /// </summary>
        public ParameterDate(string prompt, DateTime? defaultValue)
            : base()
        {
            InitializeComponent();

            Text = prompt;
            // A null default leaves the editor empty. The value is set before the handler is
            // attached, so construction raises no event.
            EditValue = defaultValue ?? default(DateTime?);

            dtpParameter.EditValueChanged += (sender, e) => InvokeEditValueChanged();
        }

        public override bool Nullable
        {
            get { return nullable; }
            set
            {
                nullable = value;
                // The flag is copied into AllowNullInput, so the user can clear the date only when
                // the control is nullable.
                dtpParameter.Properties.AllowNullInput = value ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }

        /// <summary>
        /// Обеспечивает доступ к тексту редактора DateEdit.
        /// </summary>
        public override string EditText
        {
            get { return dtpParameter.Text; }
        }

        /// <summary>
        /// Обеспечивает доступ к значению редактора DateEdit.
        /// </summary>
        public override object EditValue
        {
            // This returns the editor's value object, which is null when the editor is empty.
            get { return dtpParameter.EditValue; }
            protected set { dtpParameter.EditValue = value; }
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base control disposes
        /// the DateEdit.
        /// </summary>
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
            this.dtpParameter = new DevExpress.XtraEditors.DateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpParameter.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dtpParameter
            // 
            this.dtpParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpParameter.EditValue = null;
            this.dtpParameter.Location = new System.Drawing.Point(0, 0);
            this.dtpParameter.MinimumSize = new System.Drawing.Size(120, 20);
            this.dtpParameter.Name = "dtpParameter";
            this.dtpParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpParameter.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpParameter.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpParameter.Size = new System.Drawing.Size(241, 20);
            this.dtpParameter.TabIndex = 6;
            // 
            // ParameterDate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.dtpParameter);
            this.Name = "ParameterDate";
            this.Size = new System.Drawing.Size(241, 20);
            ((System.ComponentModel.ISupportInitialize)(this.dtpParameter.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpParameter.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
