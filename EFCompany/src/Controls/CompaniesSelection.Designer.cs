namespace EFCompany.Controls
{
    partial class CompaniesSelection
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EFCompany.Controls.CompaniesSelection));
            this.lblCompaniesSearchHeader = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.pbxCompanyLogo = new System.Windows.Forms.PictureBox();
            this.pnlFooter = new DevExpress.XtraEditors.PanelControl();
            this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.pnlHeader = new DevExpress.XtraEditors.PanelControl();
            this.lblHeader = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.grdCompaniesSelection = new EFCompany.Controls.CompaniesSelectionGrid();
            this.pnlMain = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCompanyLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).BeginInit();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCompaniesSearchHeader
            // 
            this.lblCompaniesSearchHeader.Appearance.FontSizeDelta = 2;
            this.lblCompaniesSearchHeader.Appearance.Options.UseFont = true;
            this.lblCompaniesSearchHeader.Appearance.Options.UseTextOptions = true;
            this.lblCompaniesSearchHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCompaniesSearchHeader.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCompaniesSearchHeader.AutoEllipsis = true;
            this.lblCompaniesSearchHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCompaniesSearchHeader.Location = new System.Drawing.Point(96, 43);
            this.lblCompaniesSearchHeader.Name = "lblCompaniesSearchHeader";
            this.lblCompaniesSearchHeader.Size = new System.Drawing.Size(758, 25);
            this.lblCompaniesSearchHeader.TabIndex = 1;
            this.lblCompaniesSearchHeader.Text = "CompaniesSearchResultLabel";
            this.lblCompaniesSearchHeader.Translate = "CompaniesSearchResultLabel";
            // 
            // pbxCompanyLogo
            // 
            this.pbxCompanyLogo.Location = new System.Drawing.Point(28, 18);
            this.pbxCompanyLogo.Name = "pbxCompanyLogo";
            this.pbxCompanyLogo.Size = new System.Drawing.Size(62, 50);
            this.pbxCompanyLogo.TabIndex = 4;
            this.pbxCompanyLogo.TabStop = false;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 539);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(866, 39);
            this.pnlFooter.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(649, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(103, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Ok";
            this.btnOK.Translate = "Ok";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(758, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(103, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Controls.Add(this.lblCompaniesSearchHeader);
            this.pnlHeader.Controls.Add(this.pbxCompanyLogo);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(866, 88);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.Appearance.FontSizeDelta = 4;
            this.lblHeader.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)));
            this.lblHeader.Appearance.Options.UseFont = true;
            this.lblHeader.Appearance.Options.UseTextOptions = true;
            this.lblHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeader.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblHeader.AutoEllipsis = true;
            this.lblHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblHeader.Location = new System.Drawing.Point(96, 19);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(730, 25);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "MI_CheckOnline";
            this.lblHeader.Translate = "MI_CheckOnline";
            // 
            // grdCompaniesSelection
            // 
            this.grdCompaniesSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCompaniesSelection.Appearance.BackColor = System.Drawing.Color.White;
            this.grdCompaniesSelection.Appearance.Options.UseBackColor = true;
            this.grdCompaniesSelection.Location = new System.Drawing.Point(12, 12);
            this.grdCompaniesSelection.Name = "grdCompaniesSelection";
            this.grdCompaniesSelection.Size = new System.Drawing.Size(842, 427);
            this.grdCompaniesSelection.TabIndex = 1;
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Controls.Add(this.grdCompaniesSelection);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 88);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(866, 451);
            this.pnlMain.TabIndex = 3;
            // 
            // CompaniesSelection
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(866, 578);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("CompaniesSelection.IconOptions.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(868, 400);
            this.Name = "CompaniesSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pbxCompanyLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFooter)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblCompaniesSearchHeader;
        private System.Windows.Forms.PictureBox pbxCompanyLogo;
        private DevExpress.XtraEditors.PanelControl pnlFooter;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnOK;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnCancel;
        private DevExpress.XtraEditors.PanelControl pnlHeader;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblHeader;
        private CompaniesSelectionGrid grdCompaniesSelection;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl pnlMain;
    }
}
