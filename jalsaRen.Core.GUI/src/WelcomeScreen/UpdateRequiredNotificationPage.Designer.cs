namespace jalsaRen.Core.GUI.WelcomeScreen
{
    partial class UpdateRequiredNotificationPage
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUpdate = new DevExpress.XtraEditors.PanelControl();
            this.lblUpdateDescription5 = new jalsaRen.Core.GUI.WelcomeScreen.Controls.SimpleFormatedHtmlLabelControl();
            this.lblUpdateDescription4 = new jalsaRen.Core.GUI.WelcomeScreen.Controls.SimpleFormatedHtmlLabelControl();
            this.lblUpdateDescription3 = new jalsaRen.Core.GUI.WelcomeScreen.Controls.SimpleFormatedHtmlLabelControl();
            this.lblUpdateDescription2 = new jalsaRen.Core.GUI.WelcomeScreen.Controls.SimpleFormatedHtmlLabelControl();
            this.lblUpdateDescription1 = new jalsaRen.Core.GUI.WelcomeScreen.Controls.SimpleFormatedHtmlLabelControl();
            this.lblHeaderUpdate = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnUpdate = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.pnlContinue = new DevExpress.XtraEditors.PanelControl();
            this.lblContinueAnywayDescription4 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription3 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription2 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblContinueAnywayDescription1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblHeaderContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnContinueAnyway = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlUpdate)).BeginInit();
            this.pnlUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContinue)).BeginInit();
            this.pnlContinue.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlUpdate.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(139)))), ((int)(((byte)(88)))));
            this.pnlUpdate.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.pnlUpdate.Appearance.Options.UseBackColor = true;
            this.pnlUpdate.Appearance.Options.UseBorderColor = true;
            this.pnlUpdate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.pnlUpdate.Controls.Add(this.lblUpdateDescription5);
            this.pnlUpdate.Controls.Add(this.lblUpdateDescription4);
            this.pnlUpdate.Controls.Add(this.lblUpdateDescription3);
            this.pnlUpdate.Controls.Add(this.lblUpdateDescription2);
            this.pnlUpdate.Controls.Add(this.lblUpdateDescription1);
            this.pnlUpdate.Controls.Add(this.lblHeaderUpdate);
            this.pnlUpdate.Controls.Add(this.btnUpdate);
            this.pnlUpdate.Location = new System.Drawing.Point(323, 108);
            this.pnlUpdate.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlUpdate.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlUpdate.Name = "pnlUpdate";
            this.pnlUpdate.Size = new System.Drawing.Size(287, 319);
            this.pnlUpdate.TabIndex = 1;
            // 
            // lblUpdateDescription5
            // 
            this.lblUpdateDescription5.AllowHtmlString = true;
            this.lblUpdateDescription5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateDescription5.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpdateDescription5.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpdateDescription5.Appearance.Options.UseFont = true;
            this.lblUpdateDescription5.Appearance.Options.UseForeColor = true;
            this.lblUpdateDescription5.Appearance.Options.UseTextOptions = true;
            this.lblUpdateDescription5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpdateDescription5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpdateDescription5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpdateDescription5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblUpdateDescription5.Location = new System.Drawing.Point(16, 219);
            this.lblUpdateDescription5.Name = "lblUpdateDescription5";
            this.lblUpdateDescription5.Size = new System.Drawing.Size(266, 44);
            this.lblUpdateDescription5.TabIndex = 11;
            this.lblUpdateDescription5.Text = "lblUpdateDescription5";
            this.lblUpdateDescription5.Visible = false;
            // 
            // lblUpdateDescription4
            // 
            this.lblUpdateDescription4.AllowHtmlString = true;
            this.lblUpdateDescription4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateDescription4.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpdateDescription4.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpdateDescription4.Appearance.Options.UseFont = true;
            this.lblUpdateDescription4.Appearance.Options.UseForeColor = true;
            this.lblUpdateDescription4.Appearance.Options.UseTextOptions = true;
            this.lblUpdateDescription4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpdateDescription4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpdateDescription4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpdateDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblUpdateDescription4.Location = new System.Drawing.Point(16, 177);
            this.lblUpdateDescription4.Name = "lblUpdateDescription4";
            this.lblUpdateDescription4.Size = new System.Drawing.Size(266, 44);
            this.lblUpdateDescription4.TabIndex = 10;
            this.lblUpdateDescription4.Text = "lblUpdateDescription4";
            this.lblUpdateDescription4.Visible = false;
            // 
            // lblUpdateDescription3
            // 
            this.lblUpdateDescription3.AllowHtmlString = true;
            this.lblUpdateDescription3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateDescription3.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpdateDescription3.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpdateDescription3.Appearance.Options.UseFont = true;
            this.lblUpdateDescription3.Appearance.Options.UseForeColor = true;
            this.lblUpdateDescription3.Appearance.Options.UseTextOptions = true;
            this.lblUpdateDescription3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpdateDescription3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpdateDescription3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpdateDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblUpdateDescription3.Location = new System.Drawing.Point(16, 135);
            this.lblUpdateDescription3.Name = "lblUpdateDescription3";
            this.lblUpdateDescription3.Size = new System.Drawing.Size(266, 44);
            this.lblUpdateDescription3.TabIndex = 9;
            this.lblUpdateDescription3.Text = "lblUpdateDescription3";
            this.lblUpdateDescription3.Visible = false;
            // 
            // lblUpdateDescription2
            // 
            this.lblUpdateDescription2.AllowHtmlString = true;
            this.lblUpdateDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateDescription2.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpdateDescription2.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpdateDescription2.Appearance.Options.UseFont = true;
            this.lblUpdateDescription2.Appearance.Options.UseForeColor = true;
            this.lblUpdateDescription2.Appearance.Options.UseTextOptions = true;
            this.lblUpdateDescription2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpdateDescription2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpdateDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpdateDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblUpdateDescription2.Location = new System.Drawing.Point(16, 93);
            this.lblUpdateDescription2.Name = "lblUpdateDescription2";
            this.lblUpdateDescription2.Size = new System.Drawing.Size(266, 44);
            this.lblUpdateDescription2.TabIndex = 8;
            this.lblUpdateDescription2.Text = "lblUpdateDescription2";
            this.lblUpdateDescription2.Visible = false;
            // 
            // lblUpdateDescription1
            // 
            this.lblUpdateDescription1.AllowHtmlString = true;
            this.lblUpdateDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdateDescription1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblUpdateDescription1.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUpdateDescription1.Appearance.Options.UseFont = true;
            this.lblUpdateDescription1.Appearance.Options.UseForeColor = true;
            this.lblUpdateDescription1.Appearance.Options.UseTextOptions = true;
            this.lblUpdateDescription1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUpdateDescription1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUpdateDescription1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUpdateDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblUpdateDescription1.Location = new System.Drawing.Point(16, 51);
            this.lblUpdateDescription1.Name = "lblUpdateDescription1";
            this.lblUpdateDescription1.Size = new System.Drawing.Size(266, 44);
            this.lblUpdateDescription1.TabIndex = 1;
            this.lblUpdateDescription1.Text = "lblUpdateDescription1";
            this.lblUpdateDescription1.Visible = false;
            // 
            // lblHeaderUpdate
            // 
            this.lblHeaderUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderUpdate.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderUpdate.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblHeaderUpdate.Appearance.Options.UseFont = true;
            this.lblHeaderUpdate.Appearance.Options.UseForeColor = true;
            this.lblHeaderUpdate.Appearance.Options.UseTextOptions = true;
            this.lblHeaderUpdate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblHeaderUpdate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHeaderUpdate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblHeaderUpdate.Location = new System.Drawing.Point(16, 5);
            this.lblHeaderUpdate.Name = "lblHeaderUpdate";
            this.lblHeaderUpdate.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderUpdate.TabIndex = 0;
            this.lblHeaderUpdate.Text = "UpdateRequiredNotificationHeaderUpdate";
            this.lblHeaderUpdate.Translate = "UpdateRequiredNotificationHeaderUpdate";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnUpdate.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnUpdate.Appearance.Options.UseFont = true;
            this.btnUpdate.Appearance.Options.UseForeColor = true;
            this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUpdate.Location = new System.Drawing.Point(16, 269);
            this.btnUpdate.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnUpdate.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(255, 34);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "UpdateRequiredNotificationUpdateButton";
            this.btnUpdate.Translate = "UpdateRequiredNotificationUpdateButton";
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
            this.pnlContinue.Location = new System.Drawing.Point(30, 108);
            this.pnlContinue.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlContinue.LookAndFeel.UseDefaultLookAndFeel = false;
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
            this.lblContinueAnywayDescription4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblContinueAnywayDescription4.Location = new System.Drawing.Point(15, 177);
            this.lblContinueAnywayDescription4.Name = "lblContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription4.TabIndex = 4;
            this.lblContinueAnywayDescription4.Text = "UpdateRequiredNotificationContinueAnywayDescription4";
            this.lblContinueAnywayDescription4.Translate = "UpdateRequiredNotificationContinueAnywayDescription4";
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
            this.lblContinueAnywayDescription3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblContinueAnywayDescription3.Location = new System.Drawing.Point(15, 135);
            this.lblContinueAnywayDescription3.Name = "lblContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription3.TabIndex = 3;
            this.lblContinueAnywayDescription3.Text = "UpdateRequiredNotificationContinueAnywayDescription3";
            this.lblContinueAnywayDescription3.Translate = "UpdateRequiredNotificationContinueAnywayDescription3";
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
            this.lblContinueAnywayDescription2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblContinueAnywayDescription2.Location = new System.Drawing.Point(15, 93);
            this.lblContinueAnywayDescription2.Name = "lblContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription2.TabIndex = 2;
            this.lblContinueAnywayDescription2.Text = "UpdateRequiredNotificationContinueAnywayDescription2";
            this.lblContinueAnywayDescription2.Translate = "UpdateRequiredNotificationContinueAnywayDescription2";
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
            this.lblContinueAnywayDescription1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblContinueAnywayDescription1.Location = new System.Drawing.Point(15, 51);
            this.lblContinueAnywayDescription1.Name = "lblContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Size = new System.Drawing.Size(255, 44);
            this.lblContinueAnywayDescription1.TabIndex = 1;
            this.lblContinueAnywayDescription1.Text = "UpdateRequiredNotificationContinueAnywayDescription1";
            this.lblContinueAnywayDescription1.Translate = "UpdateRequiredNotificationContinueAnywayDescription1";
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
            this.lblHeaderContinueAnyway.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblHeaderContinueAnyway.Location = new System.Drawing.Point(15, 5);
            this.lblHeaderContinueAnyway.Name = "lblHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Size = new System.Drawing.Size(255, 36);
            this.lblHeaderContinueAnyway.TabIndex = 0;
            this.lblHeaderContinueAnyway.Text = "UpdateRequiredNotificationHeaderContinueAnyway";
            this.lblHeaderContinueAnyway.Translate = "UpdateRequiredNotificationHeaderContinueAnyway";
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
            this.btnContinueAnyway.Text = "UpdateRequiredNotificationContinueAnywayButton";
            this.btnContinueAnyway.Translate = "UpdateRequiredNotificationContinueAnywayButton";
            // 
            // UpdateRequiredNotificationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlUpdate);
            this.Controls.Add(this.pnlContinue);
            this.Name = "UpdateRequiredNotificationPage";
            this.Size = new System.Drawing.Size(640, 460);
            ((System.ComponentModel.ISupportInitialize)(this.pnlUpdate)).EndInit();
            this.pnlUpdate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContinue)).EndInit();
            this.pnlContinue.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pnlUpdate;
        private Common.Lang.LangLabel lblHeaderUpdate;
        private Common.Lang.LangButton btnUpdate;
        private DevExpress.XtraEditors.PanelControl pnlContinue;
        private Common.Lang.LangLabel lblHeaderContinueAnyway;
        private Common.Lang.LangButton btnContinueAnyway;
        private Controls.SimpleFormatedHtmlLabelControl lblUpdateDescription1;
        private Common.Lang.LangLabel lblContinueAnywayDescription1;
        private Common.Lang.LangLabel lblContinueAnywayDescription4;
        private Common.Lang.LangLabel lblContinueAnywayDescription3;
        private Common.Lang.LangLabel lblContinueAnywayDescription2;
        private Controls.SimpleFormatedHtmlLabelControl lblUpdateDescription5;
        private Controls.SimpleFormatedHtmlLabelControl lblUpdateDescription4;
        private Controls.SimpleFormatedHtmlLabelControl lblUpdateDescription3;
        private Controls.SimpleFormatedHtmlLabelControl lblUpdateDescription2;
    }
}
