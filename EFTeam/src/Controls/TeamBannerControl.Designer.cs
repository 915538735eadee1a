namespace EFTeam.Controls
{
    partial class TeamBannerControl
    {
        private void InitializeComponent()
        {
            this.pnlBanner = new jalsaRen.Core.GUI.Common.Editors.BannerControl();
            this.lblDescription = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.lblTitle = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.picBannerPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).BeginInit();
            this.pnlBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBannerPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBanner
            // 
            this.pnlBanner.Appearance.BackColor = System.Drawing.Color.White;
            this.pnlBanner.Appearance.Options.UseBackColor = true;
            this.pnlBanner.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBanner.Controls.Add(this.lblDescription);
            this.pnlBanner.Controls.Add(this.lblTitle);
            this.pnlBanner.Controls.Add(this.picBannerPicture);
            this.pnlBanner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBanner.Location = new System.Drawing.Point(0, 0);
            this.pnlBanner.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlBanner.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlBanner.Name = "pnlBanner";
            this.pnlBanner.Size = new System.Drawing.Size(463, 80);
            this.pnlBanner.TabIndex = 33;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.FontSizeDelta = 2;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseFont = true;
            this.lblDescription.AutoEllipsis = true;
            this.lblDescription.Location = new System.Drawing.Point(86, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(68, 17);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description";
            this.lblDescription.Translate = "Description";
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTitle.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Appearance.FontSizeDelta = 3;
            this.lblTitle.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblTitle.Appearance.Options.UseBackColor = true;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.Location = new System.Drawing.Point(86, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(34, 18);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Title";
            this.lblTitle.Translate = "Title";
            // 
            // picBannerPicture
            // 
            this.picBannerPicture.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picBannerPicture.Location = new System.Drawing.Point(16, 16);
            this.picBannerPicture.Name = "picBannerPicture";
            this.picBannerPicture.Size = new System.Drawing.Size(48, 48);
            this.picBannerPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBannerPicture.TabIndex = 4;
            this.picBannerPicture.TabStop = false;
            this.picBannerPicture.SizeChanged += new System.EventHandler(this.picBannerPicture_SizeChanged);
            // 
            // TeamBannerControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.pnlBanner);
            this.Name = "TeamBannerControl";
            this.Size = new System.Drawing.Size(463, 80);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBanner)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBannerPicture)).EndInit();
            this.ResumeLayout(false);
        }

        private jalsaRen.Core.GUI.Common.Editors.BannerControl pnlBanner;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblDescription;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblTitle;
        private System.Windows.Forms.PictureBox picBannerPicture;
    }
}
