/*
 * Shows a welcome-screen page with two side-by-side choices: a green panel whose button carries
 * DialogResult.OK and a grey panel whose button carries DialogResult.Ignore. A modal form hosting
 * the page receives one of these values when a button is clicked. The page gives translation keys
 * for its header and description, uses the header as the window title, hides the footer and never
 * blocks validation. Each label and button keeps a translation key in both Text and Translate.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class OfflineNotificationPage : WelcomeScreenPageBase
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlEnableSync;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblHeaderSynchronize;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnSynchronize;
        private DevExpress.XtraEditors.PanelControl pnlContinue;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblHeaderContinueAnyway;
        private jalsaRen.Core.GUI.Common.Lang.LangButton btnContinueAnyway;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSynchronizeDescription3;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSynchronizeDescription4;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSynchronizeDescription2;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSynchronizeDescription1;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblContinueAnywayDescription1;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblContinueAnywayDescription4;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblContinueAnywayDescription3;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblContinueAnywayDescription2;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSynchronizeDescription5;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblContinueAnywayDescription5;

        public OfflineNotificationPage()
        {
            InitializeComponent();
        }

        #region Prerac WelcomeScreenPageBase


        public override bool ApplyHeaderTextToWindowTitle => true;

        public override string HeaderTranslationKey => "OfflineNotificationHeader";

        public override string HeaderDescriptionTranslationKey => "OfflineNotificationHeaderDescription";

        public override bool IsFooterVisible => false;

        /// <summary>
        /// Sets focus to the synchronize button each time the page becomes visible, so keyboard
        /// input reaches it first. nextButtonClicked is not used.
        /// </summary>
        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (visible)
                ActiveControl = btnSynchronize;
        }

        /// <summary>
        /// The page has no input to check, so navigation is never blocked here.
        /// </summary>
        public override bool ValidatePage()
        {
            return true;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check skips it. The base call
            // still disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Layout is suspended on both panels and the page while children are added and resumed at
        /// the end, so positions are not recomputed after every property set. The two 287x319
        /// panels sit at x=30 and x=323 on the 640x460 page. The left Continue panel has TabIndex
        /// 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlEnableSync = new DevExpress.XtraEditors.PanelControl();
            this.lblSynchronizeDescription5 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblSynchronizeDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblSynchronizeDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblSynchronizeDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblSynchronizeDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderSynchronize = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnSynchronize = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.pnlContinue = new DevExpress.XtraEditors.PanelControl();
            this.lblContinueAnywayDescription5 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEnableSync)).BeginInit();
            this.pnlEnableSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContinue)).BeginInit();
            this.pnlContinue.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlEnableSync
            // 
            this.pnlEnableSync.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlEnableSync.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(139)))), ((int)(((byte)(88)))));
            this.pnlEnableSync.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlEnableSync.Appearance.Options.UseBackColor = true;
            this.pnlEnableSync.Appearance.Options.UseBorderColor = true;
            this.pnlEnableSync.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlEnableSync.Controls.Add(this.lblSynchronizeDescription5);
            this.pnlEnableSync.Controls.Add(this.lblSynchronizeDescription3);
            this.pnlEnableSync.Controls.Add(this.lblSynchronizeDescription4);
            this.pnlEnableSync.Controls.Add(this.lblSynchronizeDescription2);
            this.pnlEnableSync.Controls.Add(this.lblSynchronizeDescription1);
            this.pnlEnableSync.Controls.Add(this.lblHeaderSynchronize);
            this.pnlEnableSync.Controls.Add(this.btnSynchronize);
            this.pnlEnableSync.Location = new System.Drawing.Point(323, 108);
            this.pnlEnableSync.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlEnableSync.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlEnableSync.Name = "pnlEnableSync";
            this.pnlEnableSync.Size = new System.Drawing.Size(287, 319);
            this.pnlEnableSync.TabIndex = 1;
            // 
            // lblSynchronizeDescription5
            // 
            this.lblSynchronizeDescription5.AllowHtmlString = true;
            this.lblSynchronizeDescription5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSynchronizeDescription5.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSynchronizeDescription5.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblSynchronizeDescription5.Appearance.Options.UseFont = true;
            this.lblSynchronizeDescription5.Appearance.Options.UseForeColor = true;
            this.lblSynchronizeDescription5.Appearance.Options.UseTextOptions = true;
            this.lblSynchronizeDescription5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSynchronizeDescription5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSynchronizeDescription5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSynchronizeDescription5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSynchronizeDescription5.Location = new System.Drawing.Point(16, 219);
            this.lblSynchronizeDescription5.Name = "lblSynchronizeDescription5";
            this.lblSynchronizeDescription5.Size = new System.Drawing.Size(266, 39);
            this.lblSynchronizeDescription5.TabIndex = 8;
            this.lblSynchronizeDescription5.Text = "OfflineNotificationDescription5";
            this.lblSynchronizeDescription5.Translate = "OfflineNotificationDescription5";
            // 
            // lblSynchronizeDescription3
            // 
            this.lblSynchronizeDescription3.AllowHtmlString = true;
            this.lblSynchronizeDescription3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSynchronizeDescription3.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSynchronizeDescription3.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblSynchronizeDescription3.Appearance.Options.UseFont = true;
            this.lblSynchronizeDescription3.Appearance.Options.UseForeColor = true;
            this.lblSynchronizeDescription3.Appearance.Options.UseTextOptions = true;
            this.lblSynchronizeDescription3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSynchronizeDescription3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSynchronizeDescription3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSynchronizeDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSynchronizeDescription3.Location = new System.Drawing.Point(16, 135);
            this.lblSynchronizeDescription3.Name = "lblSynchronizeDescription3";
            this.lblSynchronizeDescription3.Size = new System.Drawing.Size(266, 39);
            this.lblSynchronizeDescription3.TabIndex = 4;
            this.lblSynchronizeDescription3.Text = "OfflineNotificationDescription3";
            this.lblSynchronizeDescription3.Translate = "OfflineNotificationDescription3";
            // 
            // lblSynchronizeDescription4
            // 
            this.lblSynchronizeDescription4.AllowHtmlString = true;
            this.lblSynchronizeDescription4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSynchronizeDescription4.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSynchronizeDescription4.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblSynchronizeDescription4.Appearance.Options.UseFont = true;
            this.lblSynchronizeDescription4.Appearance.Options.UseForeColor = true;
            this.lblSynchronizeDescription4.Appearance.Options.UseTextOptions = true;
            this.lblSynchronizeDescription4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSynchronizeDescription4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSynchronizeDescription4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSynchronizeDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSynchronizeDescription4.Location = new System.Drawing.Point(16, 177);
            this.lblSynchronizeDescription4.Name = "lblSynchronizeDescription4";
            this.lblSynchronizeDescription4.Size = new System.Drawing.Size(266, 39);
            this.lblSynchronizeDescription4.TabIndex = 5;
            this.lblSynchronizeDescription4.Text = "OfflineNotificationDescription4";
            this.lblSynchronizeDescription4.Translate = "OfflineNotificationDescription4";
            // 
            // lblSynchronizeDescription2
            // 
            this.lblSynchronizeDescription2.AllowHtmlString = true;
            this.lblSynchronizeDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSynchronizeDescription2.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSynchronizeDescription2.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblSynchronizeDescription2.Appearance.Options.UseFont = true;
            this.lblSynchronizeDescription2.Appearance.Options.UseForeColor = true;
            this.lblSynchronizeDescription2.Appearance.Options.UseTextOptions = true;
            this.lblSynchronizeDescription2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSynchronizeDescription2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSynchronizeDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSynchronizeDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSynchronizeDescription2.Location = new System.Drawing.Point(16, 93);
            this.lblSynchronizeDescription2.Name = "lblSynchronizeDescription2";
            this.lblSynchronizeDescription2.Size = new System.Drawing.Size(266, 39);
            this.lblSynchronizeDescription2.TabIndex = 3;
            this.lblSynchronizeDescription2.Text = "OfflineNotificationDescription2";
            this.lblSynchronizeDescription2.Translate = "OfflineNotificationDescription2";
            // 
            // lblSynchronizeDescription1
            // 
            this.lblSynchronizeDescription1.AllowHtmlString = true;
            this.lblSynchronizeDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSynchronizeDescription1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSynchronizeDescription1.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblSynchronizeDescription1.Appearance.Options.UseFont = true;
            this.lblSynchronizeDescription1.Appearance.Options.UseForeColor = true;
            this.lblSynchronizeDescription1.Appearance.Options.UseTextOptions = true;
            this.lblSynchronizeDescription1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSynchronizeDescription1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSynchronizeDescription1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSynchronizeDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSynchronizeDescription1.Location = new System.Drawing.Point(16, 51);
            this.lblSynchronizeDescription1.Name = "lblSynchronizeDescription1";
            this.lblSynchronizeDescription1.Size = new System.Drawing.Size(266, 39);
            this.lblSynchronizeDescription1.TabIndex = 1;
            this.lblSynchronizeDescription1.Text = "OfflineNotificationDescription1";
            this.lblSynchronizeDescription1.Translate = "OfflineNotificationDescription1";
            // 
            // lblHeaderSynchronize
            // 
            this.lblHeaderSynchronize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderSynchronize.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderSynchronize.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblHeaderSynchronize.Appearance.Options.UseFont = true;
            this.lblHeaderSynchronize.Appearance.Options.UseForeColor = true;
            this.lblHeaderSynchronize.Appearance.Options.UseTextOptions = true;
            this.lblHeaderSynchronize.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblHeaderSynchronize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderSynchronize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblHeaderSynchronize.Location = new System.Drawing.Point(16, 5);
            this.lblHeaderSynchronize.Name = "lblHeaderSynchronize";
            this.lblHeaderSynchronize.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderSynchronize.TabIndex = 0;
            this.lblHeaderSynchronize.Text = "OfflineNotificationHeaderEnableSync";
            this.lblHeaderSynchronize.Translate = "OfflineNotificationHeaderEnableSync";
            // 
            // btnSynchronize
            // 
            this.btnSynchronize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSynchronize.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSynchronize.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnSynchronize.Appearance.Options.UseFont = true;
            this.btnSynchronize.Appearance.Options.UseForeColor = true;
            this.btnSynchronize.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSynchronize.Location = new System.Drawing.Point(16, 269);
            this.btnSynchronize.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnSynchronize.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSynchronize.Name = "btnSynchronize";
            this.btnSynchronize.Size = new System.Drawing.Size(255, 34);
            this.btnSynchronize.TabIndex = 7;
            this.btnSynchronize.Text = "EnableSynchronizationButton";
            this.btnSynchronize.Translate = "EnableSynchronizationButton";
            // 
            // pnlContinue
            // 
            this.pnlContinue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlContinue.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlContinue.Appearance.Options.UseBorderColor = true;
            this.pnlContinue.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription5);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription4);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription3);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription2);
            this.pnlContinue.Controls.Add(this.lblContinueAnywayDescription1);
            this.pnlContinue.Controls.Add(this.lblHeaderContinueAnyway);
            this.pnlContinue.Controls.Add(this.btnContinueAnyway);
            this.pnlContinue.Location = new System.Drawing.Point(30, 108);
            this.pnlContinue.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlContinue.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlContinue.Name = "pnlContinue";
            this.pnlContinue.Size = new System.Drawing.Size(287, 319);
            this.pnlContinue.TabIndex = 0;
            // 
            // lblContinueAnywayDescription5
            // 
            this.lblContinueAnywayDescription5.AllowHtmlString = true;
            this.lblContinueAnywayDescription5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContinueAnywayDescription5.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblContinueAnywayDescription5.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblContinueAnywayDescription5.Appearance.Options.UseFont = true;
            this.lblContinueAnywayDescription5.Appearance.Options.UseForeColor = true;
            this.lblContinueAnywayDescription5.Appearance.Options.UseTextOptions = true;
            this.lblContinueAnywayDescription5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblContinueAnywayDescription5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblContinueAnywayDescription5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblContinueAnywayDescription5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblContinueAnywayDescription5.Location = new System.Drawing.Point(15, 219);
            this.lblContinueAnywayDescription5.Name = "lblContinueAnywayDescription5";
            this.lblContinueAnywayDescription5.Size = new System.Drawing.Size(255, 39);
            this.lblContinueAnywayDescription5.TabIndex = 6;
            this.lblContinueAnywayDescription5.Text = "OfflineNotificationContinueAnywayDescription5";
            this.lblContinueAnywayDescription5.Translate = "OfflineNotificationContinueAnywayDescription5";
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
            this.lblContinueAnywayDescription4.Location = new System.Drawing.Point(15, 177);
            this.lblContinueAnywayDescription4.Name = "lblContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Size = new System.Drawing.Size(255, 39);
            this.lblContinueAnywayDescription4.TabIndex = 4;
            this.lblContinueAnywayDescription4.Text = "OfflineNotificationContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Translate = "OfflineNotificationContinueAnywayDescription4";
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
            this.lblContinueAnywayDescription3.Location = new System.Drawing.Point(15, 135);
            this.lblContinueAnywayDescription3.Name = "lblContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Size = new System.Drawing.Size(255, 39);
            this.lblContinueAnywayDescription3.TabIndex = 3;
            this.lblContinueAnywayDescription3.Text = "OfflineNotificationContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Translate = "OfflineNotificationContinueAnywayDescription3";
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
            this.lblContinueAnywayDescription2.Location = new System.Drawing.Point(15, 93);
            this.lblContinueAnywayDescription2.Name = "lblContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Size = new System.Drawing.Size(255, 39);
            this.lblContinueAnywayDescription2.TabIndex = 2;
            this.lblContinueAnywayDescription2.Text = "OfflineNotificationContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Translate = "OfflineNotificationContinueAnywayDescription2";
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
            this.lblContinueAnywayDescription1.Location = new System.Drawing.Point(15, 51);
            this.lblContinueAnywayDescription1.Name = "lblContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Size = new System.Drawing.Size(255, 39);
            this.lblContinueAnywayDescription1.TabIndex = 1;
            this.lblContinueAnywayDescription1.Text = "OfflineNotificationContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Translate = "OfflineNotificationContinueAnywayDescription1";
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
            this.lblHeaderContinueAnyway.Text = "OfflineNotificationHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Translate = "OfflineNotificationHeaderContinueAnyway";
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
            // OfflineNotificationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlEnableSync);
            this.Controls.Add(this.pnlContinue);
            this.Name = "OfflineNotificationPage";
            this.Size = new System.Drawing.Size(640, 460);
            ((System.ComponentModel.ISupportInitialize)(this.pnlEnableSync)).EndInit();
            this.pnlEnableSync.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContinue)).EndInit();
            this.pnlContinue.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
