namespace jalsaRen.Core.FormsCommon.Controls
{
    partial class VatEditControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.notPrintablePanelControl = new jalsaRen.Core.GUI.NotPrintablePanelControl();
            this.cboVatRate = new jalsaRen.Core.FormsCommon.Controls.VatRateComboBox();
            this.chkVatIncluded = new jalsaRen.Core.FormsCommon.Controls.VatIncludedBox();
            ((System.ComponentModel.ISupportInitialize)(this.notPrintablePanelControl)).BeginInit();
            this.notPrintablePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboVatRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVatIncluded.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // notPrintablePanelControl
            // 
            this.notPrintablePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.notPrintablePanelControl.Controls.Add(this.cboVatRate);
            this.notPrintablePanelControl.Controls.Add(this.chkVatIncluded);
            this.notPrintablePanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notPrintablePanelControl.Location = new System.Drawing.Point(0, 0);
            this.notPrintablePanelControl.Name = "notPrintablePanelControl";
            this.notPrintablePanelControl.Size = new System.Drawing.Size(195, 20);
            this.notPrintablePanelControl.TabIndex = 0;
            this.notPrintablePanelControl.UseTransparentBackground = true;
            // 
            // cboVatRate
            // 
            this.cboVatRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cboVatRate.EnumType = "VAT";
            this.cboVatRate.Field = "VATRate";
            this.cboVatRate.Location = new System.Drawing.Point(0, 0);
            this.cboVatRate.MinimumSize = new System.Drawing.Size(54, 20);
            this.cboVatRate.Name = "cboVatRate";
            this.cboVatRate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboVatRate.Size = new System.Drawing.Size(127, 20);
            this.cboVatRate.TabIndex = 0;
            // 
            // chkVatIncluded
            // 
            this.chkVatIncluded.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkVatIncluded.Field = "VATIncluded";
            this.chkVatIncluded.Location = new System.Drawing.Point(135, 0);
            this.chkVatIncluded.MinimumSize = new System.Drawing.Size(60, 20);
            this.chkVatIncluded.Name = "chkVatIncluded";
            this.chkVatIncluded.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chkVatIncluded.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkVatIncluded.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chkVatIncluded.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkVatIncluded.Properties.Caption = "VatIncluded";
            this.chkVatIncluded.Size = new System.Drawing.Size(60, 20);
            this.chkVatIncluded.TabIndex = 1;
            this.chkVatIncluded.Translate = "VatIncluded";
            // 
            // Appearance
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            // 
            // VatEditControl
            // 
            this.Controls.Add(this.notPrintablePanelControl);
            this.MinimumSize = new System.Drawing.Size(120, 20);
            this.Name = "VatEditControl";
            this.Size = new System.Drawing.Size(195, 20);
            ((System.ComponentModel.ISupportInitialize)(this.notPrintablePanelControl)).EndInit();
            this.notPrintablePanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboVatRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVatIncluded.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private jalsaRen.Core.GUI.NotPrintablePanelControl notPrintablePanelControl;
        internal VatRateComboBox cboVatRate;
        internal VatIncludedBox chkVatIncluded;
    }
}
