/*
 * Boolean report parameter shown as a single CheckEdit that fills the control. The value is the
 * CheckEdit's EditValue, and the text is its checked state turned into yes/no text. Every
 * CheckedChanged from the editor is passed on as this control's EditValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Reports.ParameterControls
{
    [ComVisible(false)]
    public class ParameterCheckBox : ParameterBase
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckEdit chkParameter;

        public ParameterCheckBox(string prompt, bool defaultValue)
            : base()
        {
            InitializeComponent();

            // The default is stored before the CheckedChanged handler is attached, so
            // initialisation raises no EditValueChanged.
            EditValue = defaultValue;
            // This sets the user control's own Text. The CheckEdit caption stays empty, so no
            // label is drawn inside the editor.
            Text = prompt;

            // Every toggle is reported. There is no popup or duplicate check here.
            chkParameter.CheckedChanged += (sender, e) => InvokeEditValueChanged();
        }

        /// <summary>
        /// Обеспечивает доступ к признаку Nullable.
        /// </summary>
        public override bool Nullable { get; set; }

        /// <summary>
        /// Обеспечивает доступ к тексту редактора CheckEdit.
        /// </summary>
        public override string EditText
        {
            // This reads Checked rather than EditValue, so the text always follows the boolean
            // state.
            get { return chkParameter.Checked.ToYesNoString(); }
        }

        /// <summary>
        /// Обеспечивает доступ к значению редактора CheckEdit.
        /// </summary>
        public override object EditValue
        {
            get { return chkParameter.EditValue; }
            protected set { chkParameter.EditValue = value; }
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base control disposes
        /// its child editor.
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
            this.chkParameter = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkParameter
            // 
            this.chkParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkParameter.Location = new System.Drawing.Point(0, 0);
            this.chkParameter.MinimumSize = new System.Drawing.Size(120, 20);
            this.chkParameter.Name = "chkParameter";
            this.chkParameter.Properties.Caption = "";
            this.chkParameter.Size = new System.Drawing.Size(224, 20);
            this.chkParameter.TabIndex = 4;
            // 
            // ParameterCheckBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.chkParameter);
            this.Name = "ParameterCheckBox";
            this.Size = new System.Drawing.Size(224, 20);
            ((System.ComponentModel.ISupportInitialize)(this.chkParameter.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
