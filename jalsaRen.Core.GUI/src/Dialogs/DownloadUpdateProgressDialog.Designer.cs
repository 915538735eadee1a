namespace jalsaRen.Core.GUI.Dialogs
{
	partial class DownloadUpdateProgressDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.btnAbort = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			this.lblProgressText = new DevExpress.XtraEditors.LabelControl();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 34);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(321, 18);
			this.progressBar.TabIndex = 2;
			// 
			// btnAbort
			// 
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(258, 58);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(75, 23);
			this.btnAbort.TabIndex = 4;
			this.btnAbort.Text = "BUTTON_ABORT";
			this.btnAbort.Translate = "BUTTON_ABORT";
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// lblProgressText
			// 
			this.lblProgressText.Appearance.Options.UseTextOptions = true;
			this.lblProgressText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblProgressText.Location = new System.Drawing.Point(12, 8);
			this.lblProgressText.Name = "lblProgressText";
			this.lblProgressText.Size = new System.Drawing.Size(0, 13);
			this.lblProgressText.TabIndex = 0;
			// 
			// DownloadUpdateProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(345, 92);
			this.Controls.Add(this.lblProgressText);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadUpdateProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DownloadUpdateProgressDialog";
			this.Load += new System.EventHandler(this.DownloadUpdateProgressDialog_Load);
			this.Shown += new System.EventHandler(this.DownloadUpdateProgressDialog_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ProgressBar progressBar;
		private DevExpress.XtraEditors.LabelControl lblProgressText;
		private jalsaRen.Core.GUI.Lang.PrintableLangButton btnAbort;
	}
}
