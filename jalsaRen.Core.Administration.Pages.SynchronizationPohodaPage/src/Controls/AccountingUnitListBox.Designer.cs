namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    partial class AccountingUnitListBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cmbAccounting = new DevExpress.XtraEditors.ComboBoxEdit();
            this.linkLoadList = new jalsaRen.Core.GUI.Common.Editors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccounting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkLoadList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbAccounting
            // 
            this.cmbAccounting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAccounting.Location = new System.Drawing.Point(0, 0);
            this.cmbAccounting.Name = "cmbAccounting";
            this.cmbAccounting.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbAccounting.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbAccounting.Size = new System.Drawing.Size(183, 20);
            this.cmbAccounting.TabIndex = 23;
            this.cmbAccounting.Visible = false;
            this.cmbAccounting.EditValueChanged += new System.EventHandler(this.cmbAccounting_EditValueChanged);
            this.cmbAccounting.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cmbAccounting_EditValueChanging);
            // 
            // linkLoadList
            // 
            this.linkLoadList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLoadList.EditValue = "";
            this.linkLoadList.Location = new System.Drawing.Point(0, 0);
            this.linkLoadList.Name = "linkLoadList";
            this.linkLoadList.Size = new System.Drawing.Size(183, 20);
            this.linkLoadList.TabIndex = 25;
            this.linkLoadList.ToolTip = "Reload Accounting units";
            this.linkLoadList.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.linkLoadList_OpenLink);
            // 
            // AccountingUnitListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLoadList);
            this.Controls.Add(this.cmbAccounting);
            this.Name = "AccountingUnitListBox";
            this.Size = new System.Drawing.Size(183, 20);
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccounting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkLoadList.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cmbAccounting;
        private jalsaRen.Core.GUI.Common.Editors.HyperLinkEdit linkLoadList;
    }
}
