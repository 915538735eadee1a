using jalsaRen.Core.GUI.Controls;

namespace jalsaRen.Core.GUI.Dialogs
{
	partial class AboutDialog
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
			this.banner = new jalsaRen.Core.GUI.Common.Controls.jalsaRenBannerControl();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCrashMe = new DevExpress.XtraEditors.SimpleButton();
			this.dividingLine1 = new DividingLine();
			this.lblLink = new DevExpress.XtraEditors.LabelControl();
			this.lblLinkUpdate = new DevExpress.XtraEditors.LabelControl();
			this.lblText = new DevExpress.XtraEditors.LabelControl();
			this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
			this.lblVersion = new DevExpress.XtraEditors.LabelControl();
			this.lblTitle = new DevExpress.XtraEditors.LabelControl();
			this.SuspendLayout();
			// 
			// banner
			// 
			this.banner.Location = new System.Drawing.Point(0, 0);
			this.banner.MaximumSize = new System.Drawing.Size(380, 60);
			this.banner.MinimumSize = new System.Drawing.Size(380, 60);
			this.banner.Name = "banner";
			this.banner.Padding = new System.Windows.Forms.Padding(8, 0, 14, 0);
			this.banner.Size = new System.Drawing.Size(380, 60);
			this.banner.TabIndex = 9;
			this.banner.TitleTranslationKey = "AboutJalsaren";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(293, 303);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCrashMe
			// 
			this.btnCrashMe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCrashMe.Location = new System.Drawing.Point(212, 303);
			this.btnCrashMe.Name = "btnCrashMe";
			this.btnCrashMe.Size = new System.Drawing.Size(75, 23);
			this.btnCrashMe.TabIndex = 7;
			this.btnCrashMe.Text = "Crash Me!";
			this.btnCrashMe.Visible = false;
			this.btnCrashMe.Click += new System.EventHandler(this.btnCrashMe_Click);
			// 
			// dividingLine1
			// 
			this.dividingLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.dividingLine1.Location = new System.Drawing.Point(58, 285);
			this.dividingLine1.Name = "dividingLine1";
			this.dividingLine1.Size = new System.Drawing.Size(310, 9);
			this.dividingLine1.TabIndex = 6;
			// 
			// lblLink
			// 
			this.lblLink.AllowHtmlString = true;
			this.lblLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblLink.Appearance.Options.UseTextOptions = true;
			this.lblLink.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.lblLink.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblLink.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblLink.AutoEllipsis = true;
			this.lblLink.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblLink.Location = new System.Drawing.Point(55, 239);
			this.lblLink.Name = "lblLink";
			this.lblLink.Size = new System.Drawing.Size(313, 42);
			this.lblLink.TabIndex = 5;
			this.lblLink.Text = "Pro více informací prosím navštivte www.crm-vendor.example";
			this.lblLink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblLink_HyperlinkClick);
			// 
			// lblLinkUpdate
			// 
			this.lblLinkUpdate.AllowHtmlString = true;
			this.lblLinkUpdate.Appearance.Options.UseTextOptions = true;
			this.lblLinkUpdate.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.lblLinkUpdate.AutoEllipsis = true;
			this.lblLinkUpdate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblLinkUpdate.Location = new System.Drawing.Point(129, 98);
			this.lblLinkUpdate.Name = "lblLinkUpdate";
			this.lblLinkUpdate.Size = new System.Drawing.Size(243, 13);
			this.lblLinkUpdate.TabIndex = 2;
			this.lblLinkUpdate.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblLinkUpdate_HyperlinkClick);
			// 
			// lblText
			// 
			this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.lblText.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblText.Appearance.Options.UseFont = true;
			this.lblText.Appearance.Options.UseTextOptions = true;
			this.lblText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblText.AutoEllipsis = true;
			this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblText.Location = new System.Drawing.Point(55, 154);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(313, 81);
			this.lblText.TabIndex = 4;
			this.lblText.Text = "Tato aplikace je chráněna podle autorského práva, zejména zákona č. 121/2000 Sb., o právu autorském, o právech souvisejících s právem autorským a o změně některých zákonů v aktuálním znění.";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblCopyright.Appearance.Options.UseFont = true;
			this.lblCopyright.AutoEllipsis = true;
			this.lblCopyright.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCopyright.Location = new System.Drawing.Point(55, 125);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(313, 13);
			this.lblCopyright.TabIndex = 3;
			this.lblCopyright.Text = "Copyright© 2008 jalsaRen System s.r.o.";
			// 
			// lblVersion
			// 
			this.lblVersion.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblVersion.Appearance.Options.UseFont = true;
			this.lblVersion.AutoEllipsis = true;
			this.lblVersion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVersion.Location = new System.Drawing.Point(55, 98);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(68, 13);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "3.0.14.1234";
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.AutoEllipsis = true;
			this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTitle.Location = new System.Drawing.Point(55, 82);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(313, 13);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "jalsaRen-CRM";
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(380, 338);
			this.Controls.Add(this.btnCrashMe);
			this.Controls.Add(this.dividingLine1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblLink);
			this.Controls.Add(this.lblLinkUpdate);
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
			this.Text = "About jalsaRen-CRM";
			this.Load += new System.EventHandler(this.AboutDialog_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutDialog_KeyDown);
			this.ResumeLayout(false);
		}

		private jalsaRen.Core.GUI.Common.Controls.jalsaRenBannerControl banner;
		private DevExpress.XtraEditors.LabelControl lblTitle;
		private DevExpress.XtraEditors.LabelControl lblVersion;
		private DevExpress.XtraEditors.LabelControl lblCopyright;
		private DevExpress.XtraEditors.LabelControl lblText;
		private DevExpress.XtraEditors.LabelControl lblLink;
		private DevExpress.XtraEditors.LabelControl lblLinkUpdate;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DividingLine dividingLine1;
		private DevExpress.XtraEditors.SimpleButton btnCrashMe;
	}
}
