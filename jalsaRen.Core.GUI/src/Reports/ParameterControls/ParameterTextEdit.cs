/*
 * Free-text report parameter wrapping a TextEdit limited to 256 characters. The default string
 * becomes the editor's EditValue, and EditText is the displayed text. Nullable switches
 * AllowNullInput. Every EditValueChanged from the editor is passed on as this control's
 * EditValueChanged, with no duplicate check.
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
    public class ParameterTextEdit : ParameterBase
    {
        /// <summary>
        /// Backing field for Nullable. The editor setting is derived from it in the setter.
        /// </summary>
        bool nullable;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.TextEdit txtParameter;

        /// <summary>
        /// Инициализирует новый экземпляр класса ParameterTextEdit.
        /// </summary>
        public ParameterTextEdit(string prompt, string defaultValue)
            : base()
        {
            InitializeComponent();

            Text = prompt;
            // Stored before the handler is attached, so the initial value raises no event.
            EditValue = defaultValue;

            txtParameter.EditValueChanged += (sender, e) => InvokeEditValueChanged();
        }

        public override bool Nullable
        {
            get { return nullable; }
            set
            {
                nullable = value;
                // The flag is copied into AllowNullInput, so an empty value is accepted only when
                // the control is nullable.
                txtParameter.Properties.AllowNullInput = value ? DefaultBoolean.True : DefaultBoolean.False;
            }
        }

        /// <summary>
        /// Обеспечивает доступ к тексту редактора TextEdit.
        /// </summary>
        public override string EditText
        {
            get { return txtParameter.Text; }
        }

        /// <summary>
        /// Обеспечивает доступ к значению редактора TextEdit.
        /// </summary>
        public override object EditValue
        {
            get { return txtParameter.EditValue; }
            protected set { txtParameter.EditValue = value; }
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base control disposes
        /// the TextEdit.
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
            this.txtParameter = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtParameter
            // 
            this.txtParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtParameter.Location = new System.Drawing.Point(0, 0);
            this.txtParameter.MinimumSize = new System.Drawing.Size(120, 20);
            this.txtParameter.Name = "txtParameter";
            this.txtParameter.Properties.MaxLength = 256;
            this.txtParameter.Size = new System.Drawing.Size(261, 20);
            this.txtParameter.TabIndex = 3;
            // 
            // ParameterTextEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.txtParameter);
            this.Name = "ParameterTextEdit";
            this.Size = new System.Drawing.Size(261, 20);
            ((System.ComponentModel.ISupportInitialize)(this.txtParameter.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
