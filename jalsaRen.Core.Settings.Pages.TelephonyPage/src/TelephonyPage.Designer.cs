namespace jalsaRen.Core.Settings.Pages.TelephonyPage
{
    partial class TelephonyPage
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
            this.cmbTelephonyLine = new DevExpress.XtraEditors.ComboBoxEdit();
            this.TelephonyPageConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.chkPlaySounds = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chkApplyDialingRules = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.tapiSettingsGroup = new jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTelephonyLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TelephonyPageConvertedLayout)).BeginInit();
            this.TelephonyPageConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlaySounds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyDialingRules.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tapiSettingsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbTelephonyLine
            // 
            this.cmbTelephonyLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTelephonyLine.Location = new System.Drawing.Point(37, 34);
            this.cmbTelephonyLine.Name = "cmbTelephonyLine";
            this.cmbTelephonyLine.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbTelephonyLine.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.cmbTelephonyLine.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTelephonyLine.Size = new System.Drawing.Size(380, 20);
            this.cmbTelephonyLine.StyleController = this.TelephonyPageConvertedLayout;
            this.cmbTelephonyLine.TabIndex = 0;
            this.cmbTelephonyLine.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbTelephonyLine_ButtonClick);
            // 
            // TelephonyPageConvertedLayout
            // 
            this.TelephonyPageConvertedLayout.AllowCustomization = false;
            this.TelephonyPageConvertedLayout.AutoScroll = false;
            this.TelephonyPageConvertedLayout.Controls.Add(this.chkPlaySounds);
            this.TelephonyPageConvertedLayout.Controls.Add(this.cmbTelephonyLine);
            this.TelephonyPageConvertedLayout.Controls.Add(this.chkApplyDialingRules);
            this.TelephonyPageConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TelephonyPageConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.TelephonyPageConvertedLayout.Name = "TelephonyPageConvertedLayout";
            this.TelephonyPageConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.TelephonyPageConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.TelephonyPageConvertedLayout.Root = this.layoutControlGroup1;
            this.TelephonyPageConvertedLayout.Size = new System.Drawing.Size(429, 370);
            this.TelephonyPageConvertedLayout.TabIndex = 0;
            // 
            // chkPlaySounds
            // 
            this.chkPlaySounds.Location = new System.Drawing.Point(12, 78);
            this.chkPlaySounds.Name = "chkPlaySounds";
            this.chkPlaySounds.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPlaySounds.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkPlaySounds.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPlaySounds.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkPlaySounds.Properties.Caption = "PlaySounds";
            this.chkPlaySounds.Size = new System.Drawing.Size(405, 20);
            this.chkPlaySounds.StyleController = this.TelephonyPageConvertedLayout;
            this.chkPlaySounds.TabIndex = 4;
            this.chkPlaySounds.Translate = "PlaySounds";
            // 
            // chkApplyDialingRules
            // 
            this.chkApplyDialingRules.Location = new System.Drawing.Point(12, 56);
            this.chkApplyDialingRules.Name = "chkApplyDialingRules";
            this.chkApplyDialingRules.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkApplyDialingRules.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkApplyDialingRules.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkApplyDialingRules.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkApplyDialingRules.Properties.Caption = "ApplyWindowsDialingRules";
            this.chkApplyDialingRules.Size = new System.Drawing.Size(405, 20);
            this.chkApplyDialingRules.StyleController = this.TelephonyPageConvertedLayout;
            this.chkApplyDialingRules.TabIndex = 1;
            this.chkApplyDialingRules.Translate = "ApplyWindowsDialingRules";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tapiSettingsGroup});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(429, 370);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tapiSettingsGroup
            // 
            this.tapiSettingsGroup.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
            this.tapiSettingsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1});
            this.tapiSettingsGroup.Location = new System.Drawing.Point(0, 0);
            this.tapiSettingsGroup.Name = "tapiSettingsGroup";
            this.tapiSettingsGroup.RestrictingFunctionality = jalsaRen.Core.Licence.Enumerations.Functionality.TapiIntegration;
            this.tapiSettingsGroup.Size = new System.Drawing.Size(419, 360);
            this.tapiSettingsGroup.Text = "Telephony";
            this.tapiSettingsGroup.Translate = "Telephony";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cmbTelephonyLine;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "cmbTelephonyLineitem";
            this.layoutControlItem1.Size = new System.Drawing.Size(407, 22);
            this.layoutControlItem1.Text = "Line";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(19, 13);
            this.layoutControlItem1.Translate = "Line";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkApplyDialingRules;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 22);
            this.layoutControlItem2.Name = "chkApplyDialingRulesitem";
            this.layoutControlItem2.Size = new System.Drawing.Size(407, 22);
            this.layoutControlItem2.Text = "chkApplyDialingRulesitem";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chkPlaySounds;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 44);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(407, 22);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 66);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(407, 259);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // TelephonyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TelephonyPageConvertedLayout);
            this.Name = "TelephonyPage";
            this.Size = new System.Drawing.Size(429, 370);
            this.UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(this.cmbTelephonyLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TelephonyPageConvertedLayout)).EndInit();
            this.TelephonyPageConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkPlaySounds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyDialingRules.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tapiSettingsGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.ComboBoxEdit cmbTelephonyLine;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkApplyDialingRules;
        private DevExpress.XtraLayout.LayoutControl TelephonyPageConvertedLayout;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.Settings.UserSettingsPage.Controls.FunctionalityRestrictedLayoutControlGroup tapiSettingsGroup;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkPlaySounds;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
