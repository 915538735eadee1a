namespace jalsaRen.Core.GUI.WelcomeScreen
{
    partial class WelcomePage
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

        private void InitializeComponent()
        {
            this.picLogo = new jalsaRen.Core.GUI.WelcomeScreen.Controls.DraggablePictureBox();
            this.lblSignIn = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.lblSignUp = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.lblWelcomeHeader = new jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeColorDragAbleLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picLogo.Location = new System.Drawing.Point(180, 10);
            this.picLogo.Name = "picLogo";
            this.picLogo.Properties.AllowFocused = false;
            this.picLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picLogo.Properties.ReadOnly = true;
            this.picLogo.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
            this.picLogo.Properties.ShowMenu = false;
            this.picLogo.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.picLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picLogo.Size = new System.Drawing.Size(280, 160);
            this.picLogo.TabIndex = 4;
            // 
            // lblSignIn
            // 
            this.lblSignIn.Appearance.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSignIn.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblSignIn.Appearance.Options.UseFont = true;
            this.lblSignIn.Appearance.Options.UseForeColor = true;
            this.lblSignIn.Location = new System.Drawing.Point(175, 322);
            this.lblSignIn.Name = "lblSignIn";
            this.lblSignIn.Size = new System.Drawing.Size(290, 68);
            this.lblSignIn.TabIndex = 3;
            this.lblSignIn.Text = "WelcomeScreenSignIn";
            this.lblSignIn.Translate = "WelcomeScreenSignIn";
            this.lblSignIn.Click += new System.EventHandler(this.lblSignIn_Click);
            // 
            // lblSignUp
            // 
            this.lblSignUp.Appearance.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSignUp.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblSignUp.Appearance.Options.UseFont = true;
            this.lblSignUp.Appearance.Options.UseForeColor = true;
            this.lblSignUp.Location = new System.Drawing.Point(175, 248);
            this.lblSignUp.Name = "lblSignUp";
            this.lblSignUp.Size = new System.Drawing.Size(290, 68);
            this.lblSignUp.TabIndex = 2;
            this.lblSignUp.Text = "WelcomeScreenSignUp";
            this.lblSignUp.Translate = "WelcomeScreenSignUp";
            this.lblSignUp.Click += new System.EventHandler(this.lblSignUp_Click);
            // 
            // lblWelcomeHeader
            // 
            this.lblWelcomeHeader.Appearance.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWelcomeHeader.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(48)))), ((int)(((byte)(37)))));
            this.lblWelcomeHeader.Appearance.Options.UseFont = true;
            this.lblWelcomeHeader.Appearance.Options.UseForeColor = true;
            this.lblWelcomeHeader.Appearance.Options.UseTextOptions = true;
            this.lblWelcomeHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblWelcomeHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWelcomeHeader.AutoEllipsis = true;
            this.lblWelcomeHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWelcomeHeader.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.lblWelcomeHeader.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.lblWelcomeHeader.Location = new System.Drawing.Point(0, 179);
            this.lblWelcomeHeader.Name = "lblWelcomeHeader";
            this.lblWelcomeHeader.Size = new System.Drawing.Size(640, 40);
            this.lblWelcomeHeader.TabIndex = 1;
            this.lblWelcomeHeader.Text = "WelcomeHeader";
            this.lblWelcomeHeader.Translate = "WelcomeHeader";
            // 
            // WelcomePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.lblSignIn);
            this.Controls.Add(this.lblSignUp);
            this.Controls.Add(this.lblWelcomeHeader);
            this.DoubleBuffered = true;
            this.Name = "WelcomePage";
            ((System.ComponentModel.ISupportInitialize)(this.picLogo.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeColorDragAbleLabel lblWelcomeHeader;
        private jalsaRen.Core.GUI.Common.Lang.LangButton lblSignUp;
        private jalsaRen.Core.GUI.Common.Lang.LangButton lblSignIn;
        private jalsaRen.Core.GUI.WelcomeScreen.Controls.DraggablePictureBox picLogo;
    }
}
