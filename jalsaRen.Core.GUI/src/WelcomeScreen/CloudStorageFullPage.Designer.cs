using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	partial class CloudStorageFullPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	    private jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeBackColorPanelControl pnlTrial;
	    private Common.Lang.LangLabel lblHeaderUpgrade;
	    private Common.Lang.LangButton btnUpgrade;
	    private PanelControl pnlFree;
	    private Common.Lang.LangLabel lblHeaderContinueAnyway;
	    private Common.Lang.LangButton btnContinueAnyway;
	    private Common.Lang.LangLabel lblTrialDescription3Note;
	    private Common.Lang.LangLabel lblTrialDescription4;
	    private Common.Lang.LangLabel lblTrialDescription3;
	    private Common.Lang.LangLabel lblTrialDescription1Note;
	    private Common.Lang.LangLabel lblTrialDescription2;
	    private PictureBox picAndroid;
	    private PictureBox picWindows;
	    private Common.Lang.LangLabel lblTrialDescription1;
	    private PictureBox picDisconnected;
	    private Common.Lang.LangLabel lblContinueAnywayDescription1;
	    private Common.Lang.LangLabel lblContinueAnywayDescription4;
	    private Common.Lang.LangLabel lblContinueAnywayDescription3;
	    private Common.Lang.LangLabel lblContinueAnywayDescription2;
	    private PictureBox pbxApple;
	    private PictureBox pbxWeb;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudStorageFullPage));
            this.pnlTrial = new jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeBackColorPanelControl();
            this.pbxWeb = new System.Windows.Forms.PictureBox();
            this.pbxApple = new System.Windows.Forms.PictureBox();
            this.lblTrialDescription3Note = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription1Note = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.picAndroid = new System.Windows.Forms.PictureBox();
            this.picWindows = new System.Windows.Forms.PictureBox();
            this.lblTrialDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderUpgrade = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnUpgrade = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.pnlFree = new DevExpress.XtraEditors.PanelControl();
            this.lblContinueAnywayDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.picDisconnected = new System.Windows.Forms.PictureBox();
            this.lblHeaderContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrial)).BeginInit();
            this.pnlTrial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWeb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxApple)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAndroid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFree)).BeginInit();
            this.pnlFree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDisconnected)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTrial
            // 
            this.pnlTrial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlTrial.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(48)))), ((int)(((byte)(37)))));
            this.pnlTrial.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlTrial.Appearance.Options.UseBackColor = true;
            this.pnlTrial.Appearance.Options.UseBorderColor = true;
            this.pnlTrial.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlTrial.Controls.Add(this.pbxWeb);
            this.pnlTrial.Controls.Add(this.pbxApple);
            this.pnlTrial.Controls.Add(this.lblTrialDescription3Note);
            this.pnlTrial.Controls.Add(this.lblTrialDescription4);
            this.pnlTrial.Controls.Add(this.lblTrialDescription3);
            this.pnlTrial.Controls.Add(this.lblTrialDescription1Note);
            this.pnlTrial.Controls.Add(this.lblTrialDescription2);
            this.pnlTrial.Controls.Add(this.picAndroid);
            this.pnlTrial.Controls.Add(this.picWindows);
            this.pnlTrial.Controls.Add(this.lblTrialDescription1);
            this.pnlTrial.Controls.Add(this.lblHeaderUpgrade);
            this.pnlTrial.Controls.Add(this.btnUpgrade);
            this.pnlTrial.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlTrial.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlTrial.Location = new System.Drawing.Point(323, 108);
            this.pnlTrial.Name = "pnlTrial";
            this.pnlTrial.Size = new System.Drawing.Size(287, 319);
            this.pnlTrial.TabIndex = 1;
            // 
            // pbxWeb
            // 
            this.pbxWeb.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbxWeb.Image = global::jalsaRen.Core.GUI.Resources.WebAccess;
            this.pbxWeb.Location = new System.Drawing.Point(180, 45);
            this.pbxWeb.Name = "pbxWeb";
            this.pbxWeb.Size = new System.Drawing.Size(28, 28);
            this.pbxWeb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxWeb.TabIndex = 27;
            this.pbxWeb.TabStop = false;
            // 
            // pbxApple
            // 
            this.pbxApple.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbxApple.Image = global::jalsaRen.Core.GUI.Resources.AppleWhite;
            this.pbxApple.Location = new System.Drawing.Point(146, 45);
            this.pbxApple.Name = "pbxApple";
            this.pbxApple.Size = new System.Drawing.Size(28, 28);
            this.pbxApple.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxApple.TabIndex = 26;
            this.pbxApple.TabStop = false;
            // 
            // lblTrialDescription3Note
            // 
            this.lblTrialDescription3Note.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription3Note.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription3Note.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription3Note.Appearance.Options.UseFont = true;
            this.lblTrialDescription3Note.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription3Note.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription3Note.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription3Note.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription3Note.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription3Note.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTrialDescription3Note.Location = new System.Drawing.Point(16, 241);
            this.lblTrialDescription3Note.Name = "lblTrialDescription3Note";
            this.lblTrialDescription3Note.Size = new System.Drawing.Size(266, 17);
            this.lblTrialDescription3Note.TabIndex = 6;
            this.lblTrialDescription3Note.Text = "SignUpSelectPageTrialDescription1Note";
            this.lblTrialDescription3Note.Translate = "SignUpSelectPageTrialDescription1Note";
            // 
            // lblTrialDescription4
            // 
            this.lblTrialDescription4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription4.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription4.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription4.Appearance.Options.UseFont = true;
            this.lblTrialDescription4.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription4.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTrialDescription4.Location = new System.Drawing.Point(16, 171);
            this.lblTrialDescription4.Name = "lblTrialDescription4";
            this.lblTrialDescription4.Size = new System.Drawing.Size(266, 22);
            this.lblTrialDescription4.TabIndex = 4;
            this.lblTrialDescription4.Text = "SignUpSelectPageTrialDescription4";
            this.lblTrialDescription4.Translate = "SignUpSelectPageTrialDescription4";
            // 
            // lblTrialDescription3
            // 
            this.lblTrialDescription3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription3.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription3.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription3.Appearance.Options.UseFont = true;
            this.lblTrialDescription3.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription3.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTrialDescription3.Location = new System.Drawing.Point(16, 220);
            this.lblTrialDescription3.Name = "lblTrialDescription3";
            this.lblTrialDescription3.Size = new System.Drawing.Size(266, 22);
            this.lblTrialDescription3.TabIndex = 5;
            this.lblTrialDescription3.Text = "SignUpSelectPageTrialDescription1";
            this.lblTrialDescription3.Translate = "SignUpSelectPageTrialDescription1";
            // 
            // lblTrialDescription1Note
            // 
            this.lblTrialDescription1Note.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription1Note.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription1Note.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription1Note.Appearance.Options.UseFont = true;
            this.lblTrialDescription1Note.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription1Note.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription1Note.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription1Note.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription1Note.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription1Note.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTrialDescription1Note.Location = new System.Drawing.Point(16, 108);
            this.lblTrialDescription1Note.Name = "lblTrialDescription1Note";
            this.lblTrialDescription1Note.Size = new System.Drawing.Size(266, 17);
            this.lblTrialDescription1Note.TabIndex = 2;
            this.lblTrialDescription1Note.Text = "SignUpSelectPageTrialDescription3Note";
            this.lblTrialDescription1Note.Translate = "SignUpSelectPageTrialDescription3Note";
            // 
            // lblTrialDescription2
            // 
            this.lblTrialDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription2.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription2.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription2.Appearance.Options.UseFont = true;
            this.lblTrialDescription2.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription2.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTrialDescription2.Location = new System.Drawing.Point(16, 136);
            this.lblTrialDescription2.Name = "lblTrialDescription2";
            this.lblTrialDescription2.Size = new System.Drawing.Size(266, 29);
            this.lblTrialDescription2.TabIndex = 3;
            this.lblTrialDescription2.Text = "CloudStorageFullDescription1";
            this.lblTrialDescription2.Translate = "CloudStorageFullDescription1";
            // 
            // picAndroid
            // 
            this.picAndroid.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picAndroid.Image = global::jalsaRen.Core.GUI.Resources.AndroidLogoWhite;
            this.picAndroid.Location = new System.Drawing.Point(112, 45);
            this.picAndroid.Name = "picAndroid";
            this.picAndroid.Size = new System.Drawing.Size(28, 28);
            this.picAndroid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picAndroid.TabIndex = 25;
            this.picAndroid.TabStop = false;
            // 
            // picWindows
            // 
            this.picWindows.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picWindows.Image = global::jalsaRen.Core.GUI.Resources.WindowsLogoWhite;
            this.picWindows.Location = new System.Drawing.Point(78, 45);
            this.picWindows.Name = "picWindows";
            this.picWindows.Size = new System.Drawing.Size(28, 28);
            this.picWindows.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picWindows.TabIndex = 24;
            this.picWindows.TabStop = false;
            // 
            // lblTrialDescription1
            // 
            this.lblTrialDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription1.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription1.Appearance.Options.UseFont = true;
            this.lblTrialDescription1.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription1.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTrialDescription1.Location = new System.Drawing.Point(16, 87);
            this.lblTrialDescription1.Name = "lblTrialDescription1";
            this.lblTrialDescription1.Size = new System.Drawing.Size(266, 22);
            this.lblTrialDescription1.TabIndex = 1;
            this.lblTrialDescription1.Text = "SignUpSelectPageTrialDescription3";
            this.lblTrialDescription1.Translate = "SignUpSelectPageTrialDescription3";
            // 
            // lblHeaderUpgrade
            // 
            this.lblHeaderUpgrade.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderUpgrade.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderUpgrade.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblHeaderUpgrade.Appearance.Options.UseFont = true;
            this.lblHeaderUpgrade.Appearance.Options.UseForeColor = true;
            this.lblHeaderUpgrade.Appearance.Options.UseTextOptions = true;
            this.lblHeaderUpgrade.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblHeaderUpgrade.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderUpgrade.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblHeaderUpgrade.Location = new System.Drawing.Point(16, 5);
            this.lblHeaderUpgrade.Name = "lblHeaderUpgrade";
            this.lblHeaderUpgrade.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderUpgrade.TabIndex = 0;
            this.lblHeaderUpgrade.Text = "CloudStorageFullPageHeaderUpgrade";
            this.lblHeaderUpgrade.Translate = "CloudStorageFullPageHeaderUpgrade";
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpgrade.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnUpgrade.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnUpgrade.Appearance.Options.UseFont = true;
            this.btnUpgrade.Appearance.Options.UseForeColor = true;
            this.btnUpgrade.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUpgrade.Location = new System.Drawing.Point(16, 269);
            this.btnUpgrade.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnUpgrade.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(255, 34);
            this.btnUpgrade.TabIndex = 7;
            this.btnUpgrade.Text = "UpgradeButton";
            this.btnUpgrade.Translate = "UpgradeButton";
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // pnlFree
            // 
            this.pnlFree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlFree.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlFree.Appearance.Options.UseBorderColor = true;
            this.pnlFree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlFree.Controls.Add(this.lblContinueAnywayDescription4);
            this.pnlFree.Controls.Add(this.lblContinueAnywayDescription3);
            this.pnlFree.Controls.Add(this.lblContinueAnywayDescription2);
            this.pnlFree.Controls.Add(this.lblContinueAnywayDescription1);
            this.pnlFree.Controls.Add(this.picDisconnected);
            this.pnlFree.Controls.Add(this.lblHeaderContinueAnyway);
            this.pnlFree.Controls.Add(this.btnContinueAnyway);
            this.pnlFree.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlFree.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlFree.Location = new System.Drawing.Point(30, 108);
            this.pnlFree.Name = "pnlFree";
            this.pnlFree.Size = new System.Drawing.Size(287, 319);
            this.pnlFree.TabIndex = 0;
            // 
            // lblContinueAnywayDescription4
            // 
            this.lblContinueAnywayDescription4.AllowHtmlString = true;
            this.lblContinueAnywayDescription4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContinueAnywayDescription4.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblContinueAnywayDescription4.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblContinueAnywayDescription4.Appearance.Options.UseFont = true;
            this.lblContinueAnywayDescription4.Appearance.Options.UseForeColor = true;
            this.lblContinueAnywayDescription4.Appearance.Options.UseTextOptions = true;
            this.lblContinueAnywayDescription4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblContinueAnywayDescription4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblContinueAnywayDescription4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblContinueAnywayDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblContinueAnywayDescription4.Location = new System.Drawing.Point(15, 220);
            this.lblContinueAnywayDescription4.Name = "lblContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription4.TabIndex = 4;
            this.lblContinueAnywayDescription4.Text = "CloudStorageFullPageContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Translate = "CloudStorageFullPageContinueAnywayDescription4";
            // 
            // lblContinueAnywayDescription3
            // 
            this.lblContinueAnywayDescription3.AllowHtmlString = true;
            this.lblContinueAnywayDescription3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContinueAnywayDescription3.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblContinueAnywayDescription3.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblContinueAnywayDescription3.Appearance.Options.UseFont = true;
            this.lblContinueAnywayDescription3.Appearance.Options.UseForeColor = true;
            this.lblContinueAnywayDescription3.Appearance.Options.UseTextOptions = true;
            this.lblContinueAnywayDescription3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblContinueAnywayDescription3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblContinueAnywayDescription3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblContinueAnywayDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblContinueAnywayDescription3.Location = new System.Drawing.Point(15, 171);
            this.lblContinueAnywayDescription3.Name = "lblContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription3.TabIndex = 3;
            this.lblContinueAnywayDescription3.Text = "CloudStorageFullPageContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Translate = "CloudStorageFullPageContinueAnywayDescription3";
            // 
            // lblContinueAnywayDescription2
            // 
            this.lblContinueAnywayDescription2.AllowHtmlString = true;
            this.lblContinueAnywayDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContinueAnywayDescription2.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblContinueAnywayDescription2.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblContinueAnywayDescription2.Appearance.Options.UseFont = true;
            this.lblContinueAnywayDescription2.Appearance.Options.UseForeColor = true;
            this.lblContinueAnywayDescription2.Appearance.Options.UseTextOptions = true;
            this.lblContinueAnywayDescription2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblContinueAnywayDescription2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblContinueAnywayDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblContinueAnywayDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblContinueAnywayDescription2.Location = new System.Drawing.Point(15, 136);
            this.lblContinueAnywayDescription2.Name = "lblContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Size = new System.Drawing.Size(255, 22);
            this.lblContinueAnywayDescription2.TabIndex = 2;
            this.lblContinueAnywayDescription2.Text = "CloudStorageFullPageContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Translate = "CloudStorageFullPageContinueAnywayDescription2";
            // 
            // lblContinueAnywayDescription1
            // 
            this.lblContinueAnywayDescription1.AllowHtmlString = true;
            this.lblContinueAnywayDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContinueAnywayDescription1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblContinueAnywayDescription1.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblContinueAnywayDescription1.Appearance.Options.UseFont = true;
            this.lblContinueAnywayDescription1.Appearance.Options.UseForeColor = true;
            this.lblContinueAnywayDescription1.Appearance.Options.UseTextOptions = true;
            this.lblContinueAnywayDescription1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblContinueAnywayDescription1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblContinueAnywayDescription1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblContinueAnywayDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblContinueAnywayDescription1.Location = new System.Drawing.Point(15, 87);
            this.lblContinueAnywayDescription1.Name = "lblContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription1.TabIndex = 1;
            this.lblContinueAnywayDescription1.Text = "CloudStorageFullPageContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Translate = "CloudStorageFullPageContinueAnywayDescription1";
            // 
            // picDisconnected
            // 
            this.picDisconnected.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picDisconnected.Image = ((System.Drawing.Image)(resources.GetObject("picDisconnected.Image")));
            this.picDisconnected.Location = new System.Drawing.Point(103, 45);
            this.picDisconnected.Name = "picDisconnected";
            this.picDisconnected.Size = new System.Drawing.Size(81, 28);
            this.picDisconnected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picDisconnected.TabIndex = 25;
            this.picDisconnected.TabStop = false;
            // 
            // lblHeaderContinueAnyway
            // 
            this.lblHeaderContinueAnyway.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderContinueAnyway.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeaderContinueAnyway.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblHeaderContinueAnyway.Appearance.Options.UseFont = true;
            this.lblHeaderContinueAnyway.Appearance.Options.UseForeColor = true;
            this.lblHeaderContinueAnyway.Appearance.Options.UseTextOptions = true;
            this.lblHeaderContinueAnyway.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblHeaderContinueAnyway.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderContinueAnyway.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblHeaderContinueAnyway.Location = new System.Drawing.Point(15, 5);
            this.lblHeaderContinueAnyway.Name = "lblHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderContinueAnyway.TabIndex = 0;
            this.lblHeaderContinueAnyway.Text = "CloudStorageFullHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Translate = "CloudStorageFullHeaderContinueAnyway";
            // 
            // btnContinueAnyway
            // 
            this.btnContinueAnyway.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinueAnyway.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnContinueAnyway.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnContinueAnyway.Appearance.Options.UseFont = true;
            this.btnContinueAnyway.Appearance.Options.UseForeColor = true;
            this.btnContinueAnyway.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnContinueAnyway.Location = new System.Drawing.Point(15, 269);
            this.btnContinueAnyway.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnContinueAnyway.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnContinueAnyway.Name = "btnContinueAnyway";
            this.btnContinueAnyway.Size = new System.Drawing.Size(255, 34);
            this.btnContinueAnyway.TabIndex = 5;
            this.btnContinueAnyway.Text = "ContinueAnywayButton";
            this.btnContinueAnyway.Translate = "ContinueAnywayButton";
            // 
            // CloudStorageFullPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlTrial);
            this.Controls.Add(this.pnlFree);
            this.Name = "CloudStorageFullPage";
            this.Size = new System.Drawing.Size(640, 460);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrial)).EndInit();
            this.pnlTrial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxWeb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxApple)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAndroid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFree)).EndInit();
            this.pnlFree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picDisconnected)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
