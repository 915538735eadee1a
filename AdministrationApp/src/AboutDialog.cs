using System;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Controls;
using jalsaRen.Core.GUI.Common.Lang;
using Process = System.Diagnostics.Process;


namespace AdministrationApp
{
	public class AboutDialog : DialogBase
	{
		private System.ComponentModel.IContainer components;
		private jalsaRenBannerControl banner;
		private LangLabel lblTitle;
		private DevExpress.XtraEditors.LabelControl lblVersion;
		private DevExpress.XtraEditors.LabelControl lblCopyright;
		private LangLabel lblText;
		private LangLabel lblMoreInfo;
		private LangButton btnOK;
		private DividingLine dividingLine1;
		private LangButton btnCrashMe;

		#region Implicit constructor

		public AboutDialog()
		{
			InitializeComponent();
		}

		#endregion


		#region Event handlers

		private void AboutDialog_Load(object sender, EventArgs e)
		{
			// IsNetworkDeployed is checked first because CurrentDeployment throws when the app was
			// not started through ClickOnce.
			string version = System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed ? System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString() : Application.ProductVersion;
			lblVersion.Text = string.Format(this.GetResourceString("AboutDialogVersion"), version);
			lblCopyright.Text = string.Format(this.GetResourceString("AboutDialogCopyright"), DateTime.Now.Year);
		}

		private void OnMoreInfoLinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			Process.Start(jalsaRen.Core.ApplicationSettings.ApplicationUrl);
		}

		/// <summary>
		/// Hidden by default. Integer division by zero throws DivideByZeroException, which raises
		/// an unhandled exception on demand.
		/// </summary>
		private void btnCrashMe_Click(object sender, EventArgs e)
		{
			int x = 1;
			int y = 0;
			int z = x / y;
		}
		#endregion


		#region Designer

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
			this.banner = new jalsaRenBannerControl();
			this.lblTitle = new LangLabel();
			this.lblVersion = new DevExpress.XtraEditors.LabelControl();
			this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
			this.lblText = new LangLabel();
			this.lblMoreInfo = new LangLabel();
			this.btnOK = new LangButton();
			this.dividingLine1 = new DividingLine();
			this.btnCrashMe = new LangButton();
			this.SuspendLayout();
			// 
			// banner
			// 
			this.banner.Dock = System.Windows.Forms.DockStyle.Top;
			this.banner.Location = new System.Drawing.Point(0, 0);
			this.banner.Name = "banner";
			this.banner.Padding = new System.Windows.Forms.Padding(8, 0, 14, 0);
			this.banner.Size = new System.Drawing.Size(380, 60);
			this.banner.TabIndex = 0;
			this.banner.TabStop = false;
			this.banner.TitleTranslationKey = "AboutJalsaren";
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.AutoEllipsis = true;
			this.lblTitle.Location = new System.Drawing.Point(55, 82);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(130, 13);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "AboutDialogApplicationTitle";
			this.lblTitle.Translate = "AboutDialogApplicationTitle";
			// 
			// lblVersion
			// 
			this.lblVersion.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblVersion.Appearance.Options.UseFont = true;
			this.lblVersion.AutoEllipsis = true;
			this.lblVersion.Location = new System.Drawing.Point(55, 98);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(98, 13);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "Version 3.0.14.1234";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblCopyright.Appearance.Options.UseFont = true;
			this.lblCopyright.AutoEllipsis = true;
			this.lblCopyright.Location = new System.Drawing.Point(55, 125);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(213, 13);
			this.lblCopyright.TabIndex = 2;
			this.lblCopyright.Text = "Copyright© 2008 - {0} jalsaRen System, s.r.o.";
			// 
			// lblText
			// 
			this.lblText.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblText.Appearance.Options.UseFont = true;
			this.lblText.Appearance.Options.UseTextOptions = true;
			this.lblText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblText.AutoEllipsis = true;
			this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblText.Location = new System.Drawing.Point(55, 154);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(313, 78);
			this.lblText.TabIndex = 3;
			this.lblText.Text = "AboutDialogInfo";
			this.lblText.Translate = "AboutDialogInfo";
			// 
			// lblMoreInfo
			// 
			this.lblMoreInfo.AllowHtmlString = true;
			this.lblMoreInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblMoreInfo.Appearance.Options.UseFont = true;
			this.lblMoreInfo.Appearance.Options.UseTextOptions = true;
			this.lblMoreInfo.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.lblMoreInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblMoreInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblMoreInfo.AutoEllipsis = true;
			this.lblMoreInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblMoreInfo.Location = new System.Drawing.Point(55, 232);
			this.lblMoreInfo.Name = "lblMoreInfo";
			this.lblMoreInfo.Size = new System.Drawing.Size(313, 39);
			this.lblMoreInfo.TabIndex = 4;
			this.lblMoreInfo.TabStop = true;
			this.lblMoreInfo.Text = "AboutDialogMoreInfo";
			this.lblMoreInfo.Translate = "AboutDialogMoreInfo";
			this.lblMoreInfo.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.OnMoreInfoLinkClicked);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Location = new System.Drawing.Point(293, 295);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "Ok";
			this.btnOK.Translate = "Ok";
			// 
			// dividingLine1
			// 
			this.dividingLine1.Location = new System.Drawing.Point(58, 277);
			this.dividingLine1.Name = "dividingLine1";
			this.dividingLine1.Size = new System.Drawing.Size(310, 9);
			this.dividingLine1.TabIndex = 6;
			// 
			// btnCrashMe
			// 
			this.btnCrashMe.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCrashMe.Location = new System.Drawing.Point(212, 295);
			this.btnCrashMe.Name = "btnCrashMe";
			this.btnCrashMe.Size = new System.Drawing.Size(75, 23);
			this.btnCrashMe.TabIndex = 7;
			this.btnCrashMe.Text = "Crash Me!";
			this.btnCrashMe.Visible = false;
			this.btnCrashMe.Click += new System.EventHandler(this.btnCrashMe_Click);
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(380, 330);
			this.Controls.Add(this.btnCrashMe);
			this.Controls.Add(this.dividingLine1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMoreInfo);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.banner);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AboutDialogTitle";
			this.Translate = "AboutDialogTitle";
			this.Load += new System.EventHandler(this.AboutDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
