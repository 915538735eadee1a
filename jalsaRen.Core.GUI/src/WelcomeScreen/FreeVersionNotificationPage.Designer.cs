using System;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.WelcomeScreen.Controls;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public partial class FreeVersionNotificationPage
    {
        private System.ComponentModel.IContainer components = null;
        private CorporateOrangeBackColorPanelControl pnlUpgrade;
        private LangLabel lblHeaderUpgrade;
    private LangButton btnUpgrade;
        private PanelControl pnlContinue;
        private LangLabel lblHeaderContinueAnyway;
        private LangButton btnContinueAnyway;
        private LangLabel lblUpgradeDescription4;
        private LangLabel lblUpgradeDescription6;
        private LangLabel lblUpgradeDescription1Note;
        private LangLabel lblUpgradeDescription2;
        private LangLabel lblUpgradeDescription1;
        private LangLabel lblContinueAnywayDescription1;
        private LangLabel lblContinueAnywayDescription4;
        private LangLabel lblContinueAnywayDescription3;
        private LangLabel lblContinueAnywayDescription2;
        private LangLabel lblUpgradeDescription5;
        private LangLabel lblUpgradeDescription7;
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUpgrade = new jalsaRen.Core.GUI.WelcomeScreen.Controls.CorporateOrangeBackColorPanelControl();
            this.lblUpgradeDescription7 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblUpgradeDescription5 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblUpgradeDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblUpgradeDescription6 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblUpgradeDescription1Note = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblUpgradeDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblUpgradeDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderUpgrade = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnUpgrade = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.pnlContinue = new DevExpress.XtraEditors.PanelControl();
            this.lblContinueAnywayDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUpgrade)).BeginInit();
            this.pnlUpgrade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContinue)).BeginInit();
            this.pnlContinue.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUpgrade
            // 
            this.pnlUpgrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlUpgrade.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(48)))), ((int)(((byte)(37)))));
            this.pnlUpgrade.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlUpgrade.Appearance.Options.UseBackColor = true;
            this.pnlUpgrade.Appearance.Options.UseBorderColor = true;
            this.pnlUpgrade.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription7);
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription5);
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription4);
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription6);
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription1Note);
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription2);
            this.pnlUpgrade.Controls.Add(this.lblUpgradeDescription1);
            this.pnlUpgrade.Controls.Add(this.lblHeaderUpgrade);
            this.pnlUpgrade.Controls.Add(this.btnUpgrade);
            this.pnlUpgrade.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlUpgrade.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlUpgrade.Location = new System.Drawing.Point(323, 108);
            this.pnlUpgrade.Name = "pnlUpgrade";
            this.pnlUpgrade.Size = new System.Drawing.Size(287, 319);
            this.pnlUpgrade.TabIndex = 1;
            // 
            // lblUpgradeDescription7
            // 
            this.lblUpgradeDescription7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription7.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription7.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription7.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription7.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription7.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription7.Location = new System.Drawing.Point(16, 239);
            this.lblUpgradeDescription7.Name = "lblUpgradeDescription7";
            this.lblUpgradeDescription7.Size = new System.Drawing.Size(266, 22);
            this.lblUpgradeDescription7.TabIndex = 9;
            this.lblUpgradeDescription7.Text = "FreeVersionNotificationPremiumDescription6";
            this.lblUpgradeDescription7.Translate = "FreeVersionNotificationPremiumDescription6";
            // 
            // lblUpgradeDescription5
            // 
            this.lblUpgradeDescription5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription5.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription5.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription5.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription5.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription5.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription5.Location = new System.Drawing.Point(16, 169);
            this.lblUpgradeDescription5.Name = "lblUpgradeDescription5";
            this.lblUpgradeDescription5.Size = new System.Drawing.Size(266, 22);
            this.lblUpgradeDescription5.TabIndex = 8;
            this.lblUpgradeDescription5.Text = "FreeVersionNotificationPremiumDescription4";
            this.lblUpgradeDescription5.Translate = "FreeVersionNotificationPremiumDescription4";
            // 
            // lblUpgradeDescription4
            // 
            this.lblUpgradeDescription4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription4.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription4.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription4.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription4.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription4.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription4.Location = new System.Drawing.Point(16, 134);
            this.lblUpgradeDescription4.Name = "lblUpgradeDescription4";
            this.lblUpgradeDescription4.Size = new System.Drawing.Size(266, 22);
            this.lblUpgradeDescription4.TabIndex = 4;
            this.lblUpgradeDescription4.Text = "FreeVersionNotificationPremiumDescription3";
            this.lblUpgradeDescription4.Translate = "FreeVersionNotificationPremiumDescription3";
            // 
            // lblUpgradeDescription6
            // 
            this.lblUpgradeDescription6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription6.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription6.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription6.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription6.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription6.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription6.Location = new System.Drawing.Point(16, 204);
            this.lblUpgradeDescription6.Name = "lblUpgradeDescription6";
            this.lblUpgradeDescription6.Size = new System.Drawing.Size(266, 22);
            this.lblUpgradeDescription6.TabIndex = 5;
            this.lblUpgradeDescription6.Text = "FreeVersionNotificationPremiumDescription5";
            this.lblUpgradeDescription6.Translate = "FreeVersionNotificationPremiumDescription5";
            // 
            // lblUpgradeDescription1Note
            // 
            this.lblUpgradeDescription1Note.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription1Note.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription1Note.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription1Note.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription1Note.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription1Note.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription1Note.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription1Note.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription1Note.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription1Note.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription1Note.Location = new System.Drawing.Point(16, 106);
            this.lblUpgradeDescription1Note.Name = "lblUpgradeDescription1Note";
            this.lblUpgradeDescription1Note.Size = new System.Drawing.Size(266, 17);
            this.lblUpgradeDescription1Note.TabIndex = 2;
            this.lblUpgradeDescription1Note.Text = "FreeVersionNotificationPremiumDescription2Note";
            this.lblUpgradeDescription1Note.Translate = "FreeVersionNotificationPremiumDescription2Note";
            // 
            // lblUpgradeDescription2
            // 
            this.lblUpgradeDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription2.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription2.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription2.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription2.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription2.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription2.Location = new System.Drawing.Point(16, 86);
            this.lblUpgradeDescription2.Name = "lblUpgradeDescription2";
            this.lblUpgradeDescription2.Size = new System.Drawing.Size(266, 29);
            this.lblUpgradeDescription2.TabIndex = 3;
            this.lblUpgradeDescription2.Text = "FreeVersionNotificationPremiumDescription2";
            this.lblUpgradeDescription2.Translate = "FreeVersionNotificationPremiumDescription2";
            // 
            // lblUpgradeDescription1
            // 
            this.lblUpgradeDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpgradeDescription1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpgradeDescription1.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpgradeDescription1.Appearance.Options.UseFont = true;
            this.lblUpgradeDescription1.Appearance.Options.UseForeColor = true;
            this.lblUpgradeDescription1.Appearance.Options.UseTextOptions = true;
            this.lblUpgradeDescription1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpgradeDescription1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpgradeDescription1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpgradeDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUpgradeDescription1.Location = new System.Drawing.Point(16, 51);
            this.lblUpgradeDescription1.Name = "lblUpgradeDescription1";
            this.lblUpgradeDescription1.Size = new System.Drawing.Size(266, 22);
            this.lblUpgradeDescription1.TabIndex = 1;
            this.lblUpgradeDescription1.Text = "FreeVersionNotificationPremiumDescription1";
            this.lblUpgradeDescription1.Translate = "FreeVersionNotificationPremiumDescription1";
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
            this.lblHeaderUpgrade.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHeaderUpgrade.Location = new System.Drawing.Point(16, 5);
            this.lblHeaderUpgrade.Name = "lblHeaderUpgrade";
            this.lblHeaderUpgrade.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderUpgrade.TabIndex = 0;
            this.lblHeaderUpgrade.Text = "FreeVersionNotificationHeaderUpgrade";
            this.lblHeaderUpgrade.Translate = "FreeVersionNotificationHeaderUpgrade";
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
            this.btnUpgrade.Click += new System.EventHandler(this.OnUpgradeClick);
            // 
            // pnlContinue
            // 
            this.pnlContinue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlContinue.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlContinue.Appearance.Options.UseBorderColor = true;
            this.pnlContinue.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription4);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription3);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription2);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription1);
            this.pnlContinue.Controls.Add(this.lblHeaderContinueAnyway);
            this.pnlContinue.Controls.Add(this.btnContinueAnyway);
            this.pnlContinue.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlContinue.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlContinue.Location = new System.Drawing.Point(30, 108);
            this.pnlContinue.Name = "pnlContinue";
            this.pnlContinue.Size = new System.Drawing.Size(287, 319);
            this.pnlContinue.TabIndex = 0;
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
            this.lblContinueAnywayDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblContinueAnywayDescription4.Location = new System.Drawing.Point(15, 177);
            this.lblContinueAnywayDescription4.Name = "lblContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription4.TabIndex = 4;
            this.lblContinueAnywayDescription4.Text = "FreeVersionNotificationContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Translate = "FreeVersionNotificationContinueAnywayDescription4";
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
            this.lblContinueAnywayDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblContinueAnywayDescription3.Location = new System.Drawing.Point(15, 135);
            this.lblContinueAnywayDescription3.Name = "lblContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription3.TabIndex = 3;
            this.lblContinueAnywayDescription3.Text = "FreeVersionNotificationContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Translate = "FreeVersionNotificationContinueAnywayDescription3";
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
            this.lblContinueAnywayDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblContinueAnywayDescription2.Location = new System.Drawing.Point(15, 93);
            this.lblContinueAnywayDescription2.Name = "lblContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Size = new System.Drawing.Size(255, 38);
            this.lblContinueAnywayDescription2.TabIndex = 2;
            this.lblContinueAnywayDescription2.Text = "FreeVersionNotificationContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Translate = "FreeVersionNotificationContinueAnywayDescription2";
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
            this.lblContinueAnywayDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblContinueAnywayDescription1.Location = new System.Drawing.Point(15, 51);
            this.lblContinueAnywayDescription1.Name = "lblContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription1.TabIndex = 1;
            this.lblContinueAnywayDescription1.Text = "FreeVersionNotificationContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Translate = "FreeVersionNotificationContinueAnywayDescription1";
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
            this.lblHeaderContinueAnyway.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHeaderContinueAnyway.Location = new System.Drawing.Point(15, 5);
            this.lblHeaderContinueAnyway.Name = "lblHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderContinueAnyway.TabIndex = 0;
            this.lblHeaderContinueAnyway.Text = "FreeVersionNotificationHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Translate = "FreeVersionNotificationHeaderContinueAnyway";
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
            this.btnContinueAnyway.Text = "StayWithFreeVersionButton";
            this.btnContinueAnyway.Translate = "StayWithFreeVersionButton";
            // 
            // FreeVersionNotificationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlUpgrade);
            this.Controls.Add(this.pnlContinue);
            this.Name = "FreeVersionNotificationPage";
            this.Size = new System.Drawing.Size(640, 460);
            ((System.ComponentModel.ISupportInitialize)(this.pnlUpgrade)).EndInit();
            this.pnlUpgrade.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContinue)).EndInit();
            this.pnlContinue.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
