using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    partial class ProgressDialog
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.btnAbort = new LangButton();
            this.ProgressBar = new ProgressBarControl();
            this.lblCaption = new LangLabel();
            this.lblProgressText = new LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = AnchorStyles.Bottom;
            this.btnAbort.Location = new Point(139, 94);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new Size(91, 23);
            this.btnAbort.TabIndex = 1;
            this.btnAbort.Text = "Abort";
            this.btnAbort.Translate = "Abort";
            this.btnAbort.Click += new EventHandler(this.btnAbort_Click);
            // 
            // ProgressBar
            // 
            this.ProgressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.ProgressBar.Location = new Point(12, 64);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new Size(345, 18);
            this.ProgressBar.TabIndex = 12;
            // 
            // lblCaption
            // 
            this.lblCaption.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lblCaption.Appearance.Font = new Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCaption.Appearance.Options.UseFont = true;
            this.lblCaption.Location = new Point(8, 15);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(54, 19);
            this.lblCaption.TabIndex = 13;
            this.lblCaption.Text = "Caption";
            // 
            // lblProgressText
            // 
            this.lblProgressText.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lblProgressText.Appearance.Font = new Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblProgressText.Appearance.Options.UseFont = true;
            this.lblProgressText.Location = new Point(9, 38);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(72, 14);
            this.lblProgressText.TabIndex = 14;
            this.lblProgressText.Text = "ProgressText";
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(369, 125);
            this.Controls.Add(this.lblProgressText);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.btnAbort);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.Padding = new Padding(6, 10, 6, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "BusyDialog";
            this.FormClosed += new FormClosedEventHandler(ResponsesImportProgressDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBar.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private members

        private LangButton btnAbort;
        private DevExpress.XtraEditors.ProgressBarControl ProgressBar;
        private LangLabel lblCaption;
        private LangLabel lblProgressText;

        #endregion
    }
}
