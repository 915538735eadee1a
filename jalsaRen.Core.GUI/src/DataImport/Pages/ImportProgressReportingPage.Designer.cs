using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.DataImport.Interfaces;

namespace jalsaRen.Core.GUI.DataImport.Pages
{
    partial class ImportProgressReportingPage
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
            this.progressBarContainer = new DevExpress.XtraEditors.PanelControl();
            this.lblProgressText = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarContainer)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBarContainer
            // 
            this.progressBarContainer.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBarContainer.Location = new System.Drawing.Point(40, 219);
            this.progressBarContainer.Margin = new System.Windows.Forms.Padding(40, 219, 40, 219);
            this.progressBarContainer.Name = "progressBarContainer";
            this.progressBarContainer.Size = new System.Drawing.Size(678, 24);
            this.progressBarContainer.TabIndex = 13;
            // 
            // lblProgressText
            // 
            this.lblProgressText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblProgressText.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgressText.Appearance.Options.UseFont = true;
            this.lblProgressText.Appearance.Options.UseTextOptions = true;
            this.lblProgressText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProgressText.Location = new System.Drawing.Point(40, 193);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(139, 17);
            this.lblProgressText.TabIndex = 14;
            this.lblProgressText.Text = "Import_ProgressBarText";
            this.lblProgressText.Translate = "Import_ProgressBarText";
            this.lblProgressText.Visible = false;
            // 
            // ImportProgressReportingPage
            // 
            this.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblProgressText);
            this.Controls.Add(this.progressBarContainer);
            this.Name = "ImportProgressReportingPage";
            this.Size = new System.Drawing.Size(758, 462);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarContainer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraEditors.ProgressBarBaseControl progressBar;
        private PanelControl progressBarContainer;
        private LangLabel lblProgressText;
    }
}
