/*
 * Shows two sign-up choices, a free card and a trial card, as one page of the welcome screen. Each
 * card's button stores the choice in IsFree and then asks the owning WelcomeScreen to move to the
 * sign-up info page, which reads that choice. The page and card headers are given as translation
 * keys, and the page never blocks navigation through validation.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using jalsaRen.Core.GUI.Dialogs;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	public class SignUpSelectPage : WelcomeScreenPageBase
	{
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and the guard in
		/// Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#region Components
		/// <summary>
		/// The two cards are the same size, 287 by 319, and sit side by side: free at x 30 and
		/// trial at x 323, leaving a 6 pixel gap (30 + 287 = 317).
		/// </summary>
		private jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeBackColorPanelControl pnlTrial;
		private DevExpress.XtraEditors.PanelControl pnlFree;
		private jalsaRen.Core.GUI.Common.Lang.LangButton btnSingUpFree;
		private jalsaRen.Core.GUI.Common.Lang.LangButton btnSignUpTrial;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblHeaderFree;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblHeaderTrial;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFreeDescription1;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription1;
		private System.Windows.Forms.PictureBox pbxeWayLogo;
		private System.Windows.Forms.PictureBox pbxAndroid;
		private System.Windows.Forms.PictureBox pbxWindows;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription1Note;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription2;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFreeDescription2;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription3Note;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription4;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription3;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFreeDescription4;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFreeDescription3;
		private System.Windows.Forms.PictureBox pbxApple;
		private System.Windows.Forms.PictureBox pbxWeb;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTrialDescription5;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFreeDescription5;
		#endregion
		/// <summary>
		/// Set only by the public constructor; both click handlers navigate through it.
		/// </summary>
		private readonly jalsaRen.Core.GUI.Dialogs.WelcomeScreen welcomeScreen;
		/// <summary>
		/// Used only by the designer; welcomeScreen stays null here, so clicking either button on a
		/// page built this way would throw.
		/// </summary>
		protected SignUpSelectPage()
		{
			// The public constructor runs this first through this(), so all controls exist before
			// the null check and the field assignment.
			InitializeComponent();
		}

		public SignUpSelectPage(jalsaRen.Core.GUI.Dialogs.WelcomeScreen welcomeScreen) : this()
		{
			if (welcomeScreen == null)
			{
				throw new ArgumentNullException(nameof(welcomeScreen));
			}

			this.welcomeScreen = welcomeScreen;
		}

		public override string HeaderDescriptionTranslationKey => "SignUpPageHeaderText";

		public override string HeaderTranslationKey => "SignUpPageHeader";

		/// <summary>
		/// False until a button is clicked, so a page left without a click reads as the trial.
		/// </summary>
		public bool IsFree { get; private set; }

		/// <summary>
		/// Always valid, because leaving the page happens through the two buttons rather than
		/// through validation.
		/// </summary>
		public override bool ValidatePage() 
			=> true;


		/// <summary>
		/// Records the choice before navigating, so the info page can read IsFree when it is shown;
		/// reversing these two lines would let it see the previous value.
		/// </summary>
		private void btnSingUpFree_Click(object sender, System.EventArgs e)
		{
			IsFree = true;
			welcomeScreen.GoToSignUpInfoPage();
		}

		private void btnSignUpTrial_Click(object sender, System.EventArgs e)
		{
			// Setting false explicitly matters: a user who chose free, came back and then picks
			// trial would otherwise keep the earlier true.
			IsFree = false;
			welcomeScreen.GoToSignUpInfoPage();
		}

		/// <summary>
		/// Focuses the trial button each time the page is shown, whichever button was used last.
		/// </summary>
		public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
		{
			if (visible)
			{
				btnSignUpTrial.Focus();
			}
		}

		/// <summary>
		/// Disposes the designer container only on explicit disposal, not from the finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer

		/// <summary>
		/// Every Lang control gets the same key in Text and Translate. BeginInit and SuspendLayout
		/// calls here are closed by the matching EndInit and ResumeLayout at the end, so all
		/// settings apply as one batch. Trial card text is white on the panel's colour and free
		/// card text is gray.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlTrial = new jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeBackColorPanelControl();
            this.lblTrialDescription5 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.pbxWeb = new System.Windows.Forms.PictureBox();
            this.pbxApple = new System.Windows.Forms.PictureBox();
            this.lblTrialDescription3Note = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription1Note = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblTrialDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.pbxAndroid = new System.Windows.Forms.PictureBox();
            this.pbxWindows = new System.Windows.Forms.PictureBox();
            this.lblTrialDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderTrial = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnSignUpTrial = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.pnlFree = new DevExpress.XtraEditors.PanelControl();
            this.lblFreeDescription5 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblFreeDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblFreeDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblFreeDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.pbxeWayLogo = new System.Windows.Forms.PictureBox();
            this.lblFreeDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderFree = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnSingUpFree = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrial)).BeginInit();
            this.pnlTrial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWeb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxApple)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAndroid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWindows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFree)).BeginInit();
            this.pnlFree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxeWayLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTrial
            // 
            this.pnlTrial.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(48)))), ((int)(((byte)(37)))));
            this.pnlTrial.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlTrial.Appearance.Options.UseBackColor = true;
            this.pnlTrial.Appearance.Options.UseBorderColor = true;
            this.pnlTrial.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlTrial.Controls.Add(this.lblTrialDescription5);
            this.pnlTrial.Controls.Add(this.pbxWeb);
            this.pnlTrial.Controls.Add(this.pbxApple);
            this.pnlTrial.Controls.Add(this.lblTrialDescription3Note);
            this.pnlTrial.Controls.Add(this.lblTrialDescription4);
            this.pnlTrial.Controls.Add(this.lblTrialDescription3);
            this.pnlTrial.Controls.Add(this.lblTrialDescription1Note);
            this.pnlTrial.Controls.Add(this.lblTrialDescription2);
            this.pnlTrial.Controls.Add(this.pbxAndroid);
            this.pnlTrial.Controls.Add(this.pbxWindows);
            this.pnlTrial.Controls.Add(this.lblTrialDescription1);
            this.pnlTrial.Controls.Add(this.lblHeaderTrial);
            this.pnlTrial.Controls.Add(this.btnSignUpTrial);
            this.pnlTrial.Location = new System.Drawing.Point(323, 108);
            this.pnlTrial.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlTrial.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlTrial.Name = "pnlTrial";
            this.pnlTrial.Size = new System.Drawing.Size(287, 319);
            this.pnlTrial.TabIndex = 1;
            // 
            // lblTrialDescription5
            // 
            this.lblTrialDescription5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrialDescription5.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTrialDescription5.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblTrialDescription5.Appearance.Options.UseFont = true;
            this.lblTrialDescription5.Appearance.Options.UseForeColor = true;
            this.lblTrialDescription5.Appearance.Options.UseTextOptions = true;
            this.lblTrialDescription5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTrialDescription5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTrialDescription5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTrialDescription5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription5.Location = new System.Drawing.Point(16, 130);
            this.lblTrialDescription5.Name = "lblTrialDescription5";
            this.lblTrialDescription5.Size = new System.Drawing.Size(269, 29);
            this.lblTrialDescription5.TabIndex = 25;
            this.lblTrialDescription5.Text = "SignUpSelectPageTrialDescription5";
            this.lblTrialDescription5.Translate = "SignUpSelectPageTrialDescription5";
            // 
            // pbxWeb
            // 
            this.pbxWeb.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbxWeb.Image = global::jalsaRen.Core.GUI.Resources.WebAccess;
            this.pbxWeb.Location = new System.Drawing.Point(180, 45);
            this.pbxWeb.Name = "pbxWeb";
            this.pbxWeb.Size = new System.Drawing.Size(28, 28);
            this.pbxWeb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxWeb.TabIndex = 24;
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
            this.pbxApple.TabIndex = 23;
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
            this.lblTrialDescription3Note.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription3Note.Location = new System.Drawing.Point(16, 208);
            this.lblTrialDescription3Note.Name = "lblTrialDescription3Note";
            this.lblTrialDescription3Note.Size = new System.Drawing.Size(255, 17);
            this.lblTrialDescription3Note.TabIndex = 22;
            this.lblTrialDescription3Note.Text = "SignUpSelectPageTrialDescription3Note";
            this.lblTrialDescription3Note.Translate = "SignUpSelectPageTrialDescription3Note";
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
            this.lblTrialDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription4.Location = new System.Drawing.Point(16, 233);
            this.lblTrialDescription4.Name = "lblTrialDescription4";
            this.lblTrialDescription4.Size = new System.Drawing.Size(255, 22);
            this.lblTrialDescription4.TabIndex = 21;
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
            this.lblTrialDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription3.Location = new System.Drawing.Point(16, 188);
            this.lblTrialDescription3.Name = "lblTrialDescription3";
            this.lblTrialDescription3.Size = new System.Drawing.Size(255, 22);
            this.lblTrialDescription3.TabIndex = 20;
            this.lblTrialDescription3.Text = "SignUpSelectPageTrialDescription3";
            this.lblTrialDescription3.Translate = "SignUpSelectPageTrialDescription3";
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
            this.lblTrialDescription1Note.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription1Note.Location = new System.Drawing.Point(16, 105);
            this.lblTrialDescription1Note.Name = "lblTrialDescription1Note";
            this.lblTrialDescription1Note.Size = new System.Drawing.Size(255, 17);
            this.lblTrialDescription1Note.TabIndex = 19;
            this.lblTrialDescription1Note.Text = "SignUpSelectPageTrialDescription1Note";
            this.lblTrialDescription1Note.Translate = "SignUpSelectPageTrialDescription1Note";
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
            this.lblTrialDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription2.Location = new System.Drawing.Point(16, 159);
            this.lblTrialDescription2.Name = "lblTrialDescription2";
            this.lblTrialDescription2.Size = new System.Drawing.Size(269, 29);
            this.lblTrialDescription2.TabIndex = 18;
            this.lblTrialDescription2.Text = "SignUpSelectPageTrialDescription2";
            this.lblTrialDescription2.Translate = "SignUpSelectPageTrialDescription2";
            // 
            // pbxAndroid
            // 
            this.pbxAndroid.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbxAndroid.Image = global::jalsaRen.Core.GUI.Resources.AndroidLogoWhite;
            this.pbxAndroid.Location = new System.Drawing.Point(112, 45);
            this.pbxAndroid.Name = "pbxAndroid";
            this.pbxAndroid.Size = new System.Drawing.Size(28, 28);
            this.pbxAndroid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxAndroid.TabIndex = 17;
            this.pbxAndroid.TabStop = false;
            // 
            // pbxWindows
            // 
            this.pbxWindows.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbxWindows.Image = global::jalsaRen.Core.GUI.Resources.WindowsLogoWhite;
            this.pbxWindows.Location = new System.Drawing.Point(78, 45);
            this.pbxWindows.Name = "pbxWindows";
            this.pbxWindows.Size = new System.Drawing.Size(28, 28);
            this.pbxWindows.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxWindows.TabIndex = 16;
            this.pbxWindows.TabStop = false;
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
            this.lblTrialDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTrialDescription1.Location = new System.Drawing.Point(16, 85);
            this.lblTrialDescription1.Name = "lblTrialDescription1";
            this.lblTrialDescription1.Size = new System.Drawing.Size(255, 22);
            this.lblTrialDescription1.TabIndex = 1;
            this.lblTrialDescription1.Text = "SignUpSelectPageTrialDescription1";
            this.lblTrialDescription1.Translate = "SignUpSelectPageTrialDescription1";
            // 
            // lblHeaderTrial
            // 
            this.lblHeaderTrial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderTrial.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderTrial.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblHeaderTrial.Appearance.Options.UseFont = true;
            this.lblHeaderTrial.Appearance.Options.UseForeColor = true;
            this.lblHeaderTrial.Appearance.Options.UseTextOptions = true;
            this.lblHeaderTrial.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblHeaderTrial.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderTrial.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHeaderTrial.Location = new System.Drawing.Point(16, 5);
            this.lblHeaderTrial.Name = "lblHeaderTrial";
            this.lblHeaderTrial.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderTrial.TabIndex = 0;
            this.lblHeaderTrial.Text = "SignUpSelectPageHeaderTrial";
            this.lblHeaderTrial.Translate = "SignUpSelectPageHeaderTrial";
            // 
            // btnSignUpTrial
            // 
            this.btnSignUpTrial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSignUpTrial.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSignUpTrial.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnSignUpTrial.Appearance.Options.UseFont = true;
            this.btnSignUpTrial.Appearance.Options.UseForeColor = true;
            this.btnSignUpTrial.Location = new System.Drawing.Point(16, 269);
            this.btnSignUpTrial.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnSignUpTrial.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSignUpTrial.Name = "btnSignUpTrial";
            this.btnSignUpTrial.Size = new System.Drawing.Size(255, 34);
            this.btnSignUpTrial.TabIndex = 2;
            this.btnSignUpTrial.Text = "SignUpPageTrialButton";
            this.btnSignUpTrial.Translate = "SignUpPageTrialButton";
            this.btnSignUpTrial.Click += new System.EventHandler(this.btnSignUpTrial_Click);
            // 
            // pnlFree
            // 
            this.pnlFree.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlFree.Appearance.Options.UseBorderColor = true;
            this.pnlFree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlFree.Controls.Add(this.lblFreeDescription5);
            this.pnlFree.Controls.Add(this.lblFreeDescription4);
            this.pnlFree.Controls.Add(this.lblFreeDescription3);
            this.pnlFree.Controls.Add(this.lblFreeDescription2);
            this.pnlFree.Controls.Add(this.pbxeWayLogo);
            this.pnlFree.Controls.Add(this.lblFreeDescription1);
            this.pnlFree.Controls.Add(this.lblHeaderFree);
            this.pnlFree.Controls.Add(this.btnSingUpFree);
            this.pnlFree.Location = new System.Drawing.Point(30, 108);
            this.pnlFree.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlFree.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlFree.Name = "pnlFree";
            this.pnlFree.Size = new System.Drawing.Size(287, 319);
            this.pnlFree.TabIndex = 0;
            // 
            // lblFreeDescription5
            // 
            this.lblFreeDescription5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreeDescription5.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFreeDescription5.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblFreeDescription5.Appearance.Options.UseFont = true;
            this.lblFreeDescription5.Appearance.Options.UseForeColor = true;
            this.lblFreeDescription5.Appearance.Options.UseTextOptions = true;
            this.lblFreeDescription5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeDescription5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFreeDescription5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFreeDescription5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFreeDescription5.Location = new System.Drawing.Point(15, 130);
            this.lblFreeDescription5.Name = "lblFreeDescription5";
            this.lblFreeDescription5.Size = new System.Drawing.Size(255, 22);
            this.lblFreeDescription5.TabIndex = 19;
            this.lblFreeDescription5.Text = "SignUpSelectPageFreeDescription5";
            this.lblFreeDescription5.Translate = "SignUpSelectPageFreeDescription5";
            // 
            // lblFreeDescription4
            // 
            this.lblFreeDescription4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreeDescription4.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFreeDescription4.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblFreeDescription4.Appearance.Options.UseFont = true;
            this.lblFreeDescription4.Appearance.Options.UseForeColor = true;
            this.lblFreeDescription4.Appearance.Options.UseTextOptions = true;
            this.lblFreeDescription4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeDescription4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFreeDescription4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFreeDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFreeDescription4.Location = new System.Drawing.Point(16, 233);
            this.lblFreeDescription4.Name = "lblFreeDescription4";
            this.lblFreeDescription4.Size = new System.Drawing.Size(255, 22);
            this.lblFreeDescription4.TabIndex = 18;
            this.lblFreeDescription4.Text = "SignUpSelectPageFreeDescription4";
            this.lblFreeDescription4.Translate = "SignUpSelectPageFreeDescription4";
            // 
            // lblFreeDescription3
            // 
            this.lblFreeDescription3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreeDescription3.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFreeDescription3.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblFreeDescription3.Appearance.Options.UseFont = true;
            this.lblFreeDescription3.Appearance.Options.UseForeColor = true;
            this.lblFreeDescription3.Appearance.Options.UseTextOptions = true;
            this.lblFreeDescription3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeDescription3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFreeDescription3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFreeDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFreeDescription3.Location = new System.Drawing.Point(16, 188);
            this.lblFreeDescription3.Name = "lblFreeDescription3";
            this.lblFreeDescription3.Size = new System.Drawing.Size(255, 22);
            this.lblFreeDescription3.TabIndex = 17;
            this.lblFreeDescription3.Text = "SignUpSelectPageFreeDescription3";
            this.lblFreeDescription3.Translate = "SignUpSelectPageFreeDescription3";
            // 
            // lblFreeDescription2
            // 
            this.lblFreeDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreeDescription2.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFreeDescription2.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblFreeDescription2.Appearance.Options.UseFont = true;
            this.lblFreeDescription2.Appearance.Options.UseForeColor = true;
            this.lblFreeDescription2.Appearance.Options.UseTextOptions = true;
            this.lblFreeDescription2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeDescription2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFreeDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFreeDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFreeDescription2.Location = new System.Drawing.Point(16, 159);
            this.lblFreeDescription2.Name = "lblFreeDescription2";
            this.lblFreeDescription2.Size = new System.Drawing.Size(255, 22);
            this.lblFreeDescription2.TabIndex = 16;
            this.lblFreeDescription2.Text = "SignUpSelectPageFreeDescription2";
            this.lblFreeDescription2.Translate = "SignUpSelectPageFreeDescription2";
            // 
            // pbxeWayLogo
            // 
            this.pbxeWayLogo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pbxeWayLogo.Image = global::jalsaRen.Core.GUI.Resources.WindowsLogoGray;
            this.pbxeWayLogo.Location = new System.Drawing.Point(129, 45);
            this.pbxeWayLogo.Name = "pbxeWayLogo";
            this.pbxeWayLogo.Size = new System.Drawing.Size(28, 28);
            this.pbxeWayLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxeWayLogo.TabIndex = 15;
            this.pbxeWayLogo.TabStop = false;
            // 
            // lblFreeDescription1
            // 
            this.lblFreeDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreeDescription1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblFreeDescription1.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblFreeDescription1.Appearance.Options.UseFont = true;
            this.lblFreeDescription1.Appearance.Options.UseForeColor = true;
            this.lblFreeDescription1.Appearance.Options.UseTextOptions = true;
            this.lblFreeDescription1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeDescription1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFreeDescription1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFreeDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFreeDescription1.Location = new System.Drawing.Point(15, 85);
            this.lblFreeDescription1.Name = "lblFreeDescription1";
            this.lblFreeDescription1.Size = new System.Drawing.Size(255, 22);
            this.lblFreeDescription1.TabIndex = 1;
            this.lblFreeDescription1.Text = "SignUpSelectPageFreeDescription1";
            this.lblFreeDescription1.Translate = "SignUpSelectPageFreeDescription1";
            // 
            // lblHeaderFree
            // 
            this.lblHeaderFree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderFree.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHeaderFree.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblHeaderFree.Appearance.Options.UseFont = true;
            this.lblHeaderFree.Appearance.Options.UseForeColor = true;
            this.lblHeaderFree.Appearance.Options.UseTextOptions = true;
            this.lblHeaderFree.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblHeaderFree.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderFree.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHeaderFree.Location = new System.Drawing.Point(15, 5);
            this.lblHeaderFree.Name = "lblHeaderFree";
            this.lblHeaderFree.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderFree.TabIndex = 0;
            this.lblHeaderFree.Text = "SignUpSelectPageHeaderFree";
            this.lblHeaderFree.Translate = "SignUpSelectPageHeaderFree";
            // 
            // btnSingUpFree
            // 
            this.btnSingUpFree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSingUpFree.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSingUpFree.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnSingUpFree.Appearance.Options.UseFont = true;
            this.btnSingUpFree.Appearance.Options.UseForeColor = true;
            this.btnSingUpFree.Location = new System.Drawing.Point(15, 269);
            this.btnSingUpFree.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnSingUpFree.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSingUpFree.Name = "btnSingUpFree";
            this.btnSingUpFree.Size = new System.Drawing.Size(255, 34);
            this.btnSingUpFree.TabIndex = 2;
            this.btnSingUpFree.Text = "SignUpPageFreeButton";
            this.btnSingUpFree.Translate = "SignUpPageFreeButton";
            this.btnSingUpFree.Click += new System.EventHandler(this.btnSingUpFree_Click);
            // 
            // SignUpSelectPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlTrial);
            this.Controls.Add(this.pnlFree);
            this.Name = "SignUpSelectPage";
            ((System.ComponentModel.ISupportInitialize)(this.pnlTrial)).EndInit();
            this.pnlTrial.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxWeb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxApple)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAndroid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWindows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFree)).EndInit();
            this.pnlFree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxeWayLogo)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
