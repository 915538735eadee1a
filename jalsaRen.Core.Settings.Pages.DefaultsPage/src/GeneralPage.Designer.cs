using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Settings.Pages.DefaultsPage
{
    partial class GeneralPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultValuesPageConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.chkRememberLastParameters = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chbSendErrorInformation = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            this.lukLanguages = new DevExpress.XtraEditors.LookUpEdit();
            this.chbOpenModuleInNewWindow = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.lukDefaultCurrency = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.layoutControlItem8 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lcgReports = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgModules = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gbxDefaultCurrency = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            this.licDefaultCurrency = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultValuesPageConvertedLayout)).BeginInit();
            this.DefaultValuesPageConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberLastParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSendErrorInformation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lukLanguages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbOpenModuleInNewWindow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lukDefaultCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgModules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxDefaultCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licDefaultCurrency)).BeginInit();
            this.SuspendLayout();
            // 
            // DefaultValuesPageConvertedLayout
            // 
            this.DefaultValuesPageConvertedLayout.AllowCustomization = false;
            this.DefaultValuesPageConvertedLayout.AutoScroll = false;
            this.DefaultValuesPageConvertedLayout.Controls.Add(this.chkRememberLastParameters);
            this.DefaultValuesPageConvertedLayout.Controls.Add(this.chbSendErrorInformation);
            this.DefaultValuesPageConvertedLayout.Controls.Add(this.lukLanguages);
            this.DefaultValuesPageConvertedLayout.Controls.Add(this.chbOpenModuleInNewWindow);
            this.DefaultValuesPageConvertedLayout.Controls.Add(this.lukDefaultCurrency);
            this.DefaultValuesPageConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DefaultValuesPageConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.DefaultValuesPageConvertedLayout.Name = "DefaultValuesPageConvertedLayout";
            this.DefaultValuesPageConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(783, 141, 250, 350);
            this.DefaultValuesPageConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.DefaultValuesPageConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.DefaultValuesPageConvertedLayout.Root = this.layoutControlGroup1;
            this.DefaultValuesPageConvertedLayout.Size = new System.Drawing.Size(429, 370);
            this.DefaultValuesPageConvertedLayout.TabIndex = 0;
            // 
            // chkRememberLastParameters
            // 
            this.chkRememberLastParameters.Location = new System.Drawing.Point(12, 205);
            this.chkRememberLastParameters.Name = "chkRememberLastParameters";
            this.chkRememberLastParameters.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRememberLastParameters.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkRememberLastParameters.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkRememberLastParameters.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkRememberLastParameters.Properties.Caption = "RememberLastParameters";
            this.chkRememberLastParameters.Size = new System.Drawing.Size(405, 20);
            this.chkRememberLastParameters.StyleController = this.DefaultValuesPageConvertedLayout;
            this.chkRememberLastParameters.TabIndex = 2;
            this.chkRememberLastParameters.Translate = "RememberLastParameters";
            // 
            // chbSendErrorInformation
            // 
            this.chbSendErrorInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chbSendErrorInformation.Location = new System.Drawing.Point(12, 262);
            this.chbSendErrorInformation.Name = "chbSendErrorInformation";
            this.chbSendErrorInformation.Properties.Appearance.Options.UseTextOptions = true;
            this.chbSendErrorInformation.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.chbSendErrorInformation.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chbSendErrorInformation.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbSendErrorInformation.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbSendErrorInformation.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbSendErrorInformation.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbSendErrorInformation.Properties.Caption = "SendErrorInformation";
            this.chbSendErrorInformation.Properties.GlyphVerticalAlignment = DevExpress.Utils.VertAlignment.Top;
            this.chbSendErrorInformation.Size = new System.Drawing.Size(405, 20);
            this.chbSendErrorInformation.StyleController = this.DefaultValuesPageConvertedLayout;
            this.chbSendErrorInformation.TabIndex = 3;
            this.chbSendErrorInformation.Translate = "SendErrorInformation";
            // 
            // lukLanguages
            // 
            this.lukLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lukLanguages.Location = new System.Drawing.Point(12, 34);
            this.lukLanguages.Name = "lukLanguages";
            this.lukLanguages.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lukLanguages.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CultureName", "CultureName", 81, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LanguageName", "Language", 80, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.lukLanguages.Properties.DisplayMember = "LanguageName";
            this.lukLanguages.Properties.DropDownRows = 10;
            this.lukLanguages.Properties.NullText = "";
            this.lukLanguages.Properties.ShowFooter = false;
            this.lukLanguages.Properties.ShowHeader = false;
            this.lukLanguages.Properties.ValueMember = "CultureName";
            this.lukLanguages.Size = new System.Drawing.Size(405, 20);
            this.lukLanguages.StyleController = this.DefaultValuesPageConvertedLayout;
            this.lukLanguages.TabIndex = 0;
            // 
            // chbOpenModuleInNewWindow
            // 
            this.chbOpenModuleInNewWindow.Location = new System.Drawing.Point(12, 148);
            this.chbOpenModuleInNewWindow.Name = "chbOpenModuleInNewWindow";
            this.chbOpenModuleInNewWindow.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbOpenModuleInNewWindow.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbOpenModuleInNewWindow.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chbOpenModuleInNewWindow.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbOpenModuleInNewWindow.Properties.Caption = "OpenModuleInNewWindow";
            this.chbOpenModuleInNewWindow.Size = new System.Drawing.Size(405, 20);
            this.chbOpenModuleInNewWindow.StyleController = this.DefaultValuesPageConvertedLayout;
            this.chbOpenModuleInNewWindow.TabIndex = 2;
            this.chbOpenModuleInNewWindow.Translate = "OpenModuleInNewWindow";
            // 
            // lukDefaultCurrency
            // 
            this.lukDefaultCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lukDefaultCurrency.Location = new System.Drawing.Point(12, 91);
            this.lukDefaultCurrency.Name = "lukDefaultCurrency";
            this.lukDefaultCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lukDefaultCurrency.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Key", "Key", 81, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Value", 80, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
            this.lukDefaultCurrency.Properties.DisplayMember = "Value";
            this.lukDefaultCurrency.Properties.DropDownRows = 10;
            this.lukDefaultCurrency.Properties.NullText = "";
            this.lukDefaultCurrency.Properties.ShowFooter = false;
            this.lukDefaultCurrency.Properties.ShowHeader = false;
            this.lukDefaultCurrency.Properties.ValueMember = "Key";
            this.lukDefaultCurrency.Size = new System.Drawing.Size(405, 20);
            this.lukDefaultCurrency.StyleController = this.DefaultValuesPageConvertedLayout;
            this.lukDefaultCurrency.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup4,
            this.lcgReports,
            this.lcgModules,
            this.gbxDefaultCurrency});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(429, 370);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 228);
            this.layoutControlGroup2.Name = "gbxCustomerCareitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(419, 132);
            this.layoutControlGroup2.Text = "CustomerCare";
            this.layoutControlGroup2.Translate = "CustomerCare";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chbSendErrorInformation;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "chbSendErrorInformationitem";
            this.layoutControlItem1.Size = new System.Drawing.Size(407, 97);
            this.layoutControlItem1.Text = "chbSendErrorInformationitem";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "gbxLanguagesitem";
            this.layoutControlGroup4.Size = new System.Drawing.Size(419, 57);
            this.layoutControlGroup4.Text = "Language";
            this.layoutControlGroup4.Translate = "Language";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.lukLanguages;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "lukLanguagesitem";
            this.layoutControlItem8.Size = new System.Drawing.Size(407, 22);
            this.layoutControlItem8.Text = "lukLanguagesitem";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // lcgReports
            // 
            this.lcgReports.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.lcgReports.Location = new System.Drawing.Point(0, 171);
            this.lcgReports.Name = "lcgReports";
            this.lcgReports.Size = new System.Drawing.Size(419, 57);
            this.lcgReports.Text = "Reports";
            this.lcgReports.Translate = "Reports";
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chkRememberLastParameters;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(407, 22);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // lcgModules
            // 
            this.lcgModules.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.lcgModules.Location = new System.Drawing.Point(0, 114);
            this.lcgModules.Name = "lcgModules";
            this.lcgModules.Size = new System.Drawing.Size(419, 57);
            this.lcgModules.Text = "Modules";
            this.lcgModules.Translate = "Modules";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chbOpenModuleInNewWindow;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(407, 22);
            this.layoutControlItem4.Text = "layoutControlItem3";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // gbxDefaultCurrency
            // 
            this.gbxDefaultCurrency.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.licDefaultCurrency});
            this.gbxDefaultCurrency.Location = new System.Drawing.Point(0, 57);
            this.gbxDefaultCurrency.Name = "gbxDefaultCurrency";
            this.gbxDefaultCurrency.OptionsItemText.TextToControlDistance = 3;
            this.gbxDefaultCurrency.Size = new System.Drawing.Size(419, 57);
            this.gbxDefaultCurrency.Text = "DefaultCurrency";
            this.gbxDefaultCurrency.Translate = "DefaultCurrency";
            // 
            // licDefaultCurrency
            // 
            this.licDefaultCurrency.Control = this.lukDefaultCurrency;
            this.licDefaultCurrency.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.licDefaultCurrency.CustomizationFormText = "lukLanguagesitem";
            this.licDefaultCurrency.Location = new System.Drawing.Point(0, 0);
            this.licDefaultCurrency.Name = "licDefaultCurrency";
            this.licDefaultCurrency.Size = new System.Drawing.Size(407, 22);
            this.licDefaultCurrency.Text = "lukLanguagesitem";
            this.licDefaultCurrency.TextSize = new System.Drawing.Size(0, 0);
            this.licDefaultCurrency.TextVisible = false;
            // 
            // GeneralPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DefaultValuesPageConvertedLayout);
            this.Name = "GeneralPage";
            this.Size = new System.Drawing.Size(429, 370);
            this.UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(this.DefaultValuesPageConvertedLayout)).EndInit();
            this.DefaultValuesPageConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberLastParameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSendErrorInformation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lukLanguages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbOpenModuleInNewWindow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lukDefaultCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgModules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxDefaultCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licDefaultCurrency)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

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

        DevExpress.XtraEditors.LookUpEdit lukLanguages;
        private PrintableLangCheckBox chbSendErrorInformation;
        DevExpress.XtraLayout.LayoutControl DefaultValuesPageConvertedLayout;
        private LangLayoutControlGroup layoutControlGroup1;
        private LangLayoutControlGroup layoutControlGroup2;
        private LangLayoutControlItem layoutControlItem1;
        private LangLayoutControlGroup layoutControlGroup4;
        private LangLayoutControlItem layoutControlItem8;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkRememberLastParameters;
        private LangLayoutControlGroup lcgReports;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chbOpenModuleInNewWindow;
        private LangLayoutControlGroup lcgModules;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.LookUpEdit lukDefaultCurrency;
        private LangLayoutControlGroup gbxDefaultCurrency;
        private DevExpress.XtraLayout.LayoutControlItem licDefaultCurrency;
    }
}
