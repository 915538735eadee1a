namespace jalsaRen.Core.Settings.Pages.CalendarsPage
{
    partial class CalendarsPage
    {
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
            jalsaRen.Core.Licence.UserLicenseLocalHelper.Instance.LicenseChanged -= this.OnLicenseChanged;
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
            lukDefaultFolder = new DevExpress.XtraEditors.LookUpEdit();
            LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            chkCategorizeSavedCalendars = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            cbCategoryBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            layoutControlGroup1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            layoutControlGroup2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup();
            layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem3 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem4 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            cblCalendarBoxes = new jalsaRen.Core.Settings.Pages.CalendarsPage.Controls.CalendarsCheckedListBoxControl();
            layoutControlItem5 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(lukDefaultFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControl).BeginInit();
            LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkCategorizeSavedCalendars.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCategoryBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cblCalendarBoxes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            SuspendLayout();
            // 
            // lukDefaultFolder
            // 
            lukDefaultFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lukDefaultFolder.Location = new System.Drawing.Point(101, 45);
            lukDefaultFolder.Name = "lukDefaultFolder";
            lukDefaultFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            lukDefaultFolder.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Key", "Key", 81, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default), new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", "Value", 80, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default) });
            lukDefaultFolder.Properties.DisplayMember = "Value";
            lukDefaultFolder.Properties.DropDownRows = 10;
            lukDefaultFolder.Properties.NullText = "";
            lukDefaultFolder.Properties.ShowFooter = false;
            lukDefaultFolder.Properties.ShowHeader = false;
            lukDefaultFolder.Properties.ValueMember = "Key";
            lukDefaultFolder.Size = new System.Drawing.Size(304, 20);
            lukDefaultFolder.StyleController = LayoutControl;
            lukDefaultFolder.TabIndex = 0;
            lukDefaultFolder.EditValueChanged += lukDefaultFolder_EditValueChanged;
            // 
            // LayoutControl
            // 
            LayoutControl.AllowCustomization = false;
            LayoutControl.AutoScroll = false;
            LayoutControl.Controls.Add(lukDefaultFolder);
            LayoutControl.Controls.Add(chkAutomaticallyLoadAdditionalInformationFromSuperiorItem);
            LayoutControl.Controls.Add(chkCategorizeSavedCalendars);
            LayoutControl.Controls.Add(cbCategoryBox);
            LayoutControl.Controls.Add(cblCalendarBoxes);
            LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            LayoutControl.Location = new System.Drawing.Point(0, 0);
            LayoutControl.Name = "LayoutControl";
            LayoutControl.OptionsFocus.EnableAutoTabOrder = false;
            LayoutControl.OptionsView.UseParentAutoScaleFactor = true;
            LayoutControl.Root = layoutControlGroup1;
            LayoutControl.Size = new System.Drawing.Size(429, 375);
            LayoutControl.TabIndex = 0;
            // 
            // chkAutomaticallyLoadAdditionalInformationFromSuperiorItem
            // 
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Location = new System.Drawing.Point(24, 331);
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Name = "chkAutomaticallyLoadAdditionalInformationFromSuperiorItem";
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.Appearance.Options.UseTextOptions = true;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.AppearanceDisabled.Options.UseForeColor = true;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties.Caption = "AutomaticallyLoadAdditionalInformationFromSuperiorItem";
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Size = new System.Drawing.Size(381, 20);
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.StyleController = LayoutControl;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.TabIndex = 4;
            chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Translate = "AutomaticallyLoadAdditionalInformationFromSuperiorItem";
            // 
            // chkCategorizeSavedCalendars
            // 
            chkCategorizeSavedCalendars.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            chkCategorizeSavedCalendars.Location = new System.Drawing.Point(24, 307);
            chkCategorizeSavedCalendars.Name = "chkCategorizeSavedCalendars";
            chkCategorizeSavedCalendars.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            chkCategorizeSavedCalendars.Properties.AppearanceDisabled.Options.UseForeColor = true;
            chkCategorizeSavedCalendars.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            chkCategorizeSavedCalendars.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            chkCategorizeSavedCalendars.Properties.Caption = "AutomaticallyCategorizeSavedCalendars";
            chkCategorizeSavedCalendars.Size = new System.Drawing.Size(253, 20);
            chkCategorizeSavedCalendars.StyleController = LayoutControl;
            chkCategorizeSavedCalendars.TabIndex = 2;
            chkCategorizeSavedCalendars.Translate = "AutomaticallyCategorizeSavedCalendars";
            chkCategorizeSavedCalendars.CheckedChanged += chkCategorizeSavedCalendars_CheckedChanged;
            // 
            // cbCategoryBox
            // 
            cbCategoryBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cbCategoryBox.EditValue = "";
            cbCategoryBox.Location = new System.Drawing.Point(281, 307);
            cbCategoryBox.Name = "cbCategoryBox";
            cbCategoryBox.Properties.AllowFocused = false;
            cbCategoryBox.Properties.Appearance.Options.UseTextOptions = true;
            cbCategoryBox.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            cbCategoryBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbCategoryBox.Size = new System.Drawing.Size(124, 20);
            cbCategoryBox.StyleController = LayoutControl;
            cbCategoryBox.TabIndex = 3;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(429, 375);
            layoutControlGroup1.Text = "layoutControlGroup1";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem5 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup2.Name = "gbxSynchronizationitem";
            layoutControlGroup2.Size = new System.Drawing.Size(409, 355);
            layoutControlGroup2.Text = "Synchronization";
            layoutControlGroup2.Translate = "Synchronization";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lukDefaultFolder;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "lukDefaultFolderitem";
            layoutControlItem1.Size = new System.Drawing.Size(385, 24);
            layoutControlItem1.Text = "DefaultFolder";
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem1.TextSize = new System.Drawing.Size(65, 13);
            layoutControlItem1.Translate = "DefaultFolder";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = chkAutomaticallyLoadAdditionalInformationFromSuperiorItem;
            layoutControlItem2.Location = new System.Drawing.Point(0, 286);
            layoutControlItem2.Name = "chkAutomaticallyLoadAdditionalInformationFromSuperiorItemitem";
            layoutControlItem2.Size = new System.Drawing.Size(385, 24);
            layoutControlItem2.Text = "chkAutomaticallyLoadAdditionalInformationFromSuperiorItemitem";
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = chkCategorizeSavedCalendars;
            layoutControlItem3.Location = new System.Drawing.Point(0, 262);
            layoutControlItem3.Name = "chkCategorizeSavedCalendarsitem";
            layoutControlItem3.Size = new System.Drawing.Size(257, 24);
            layoutControlItem3.Text = "chkCategorizeSavedCalendarsitem";
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = cbCategoryBox;
            layoutControlItem4.Location = new System.Drawing.Point(257, 262);
            layoutControlItem4.Name = "cbCategoryBoxitem";
            layoutControlItem4.Size = new System.Drawing.Size(128, 24);
            layoutControlItem4.Text = "cbCategoryBoxitem";
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // cblCalendarBoxes
            // 
            cblCalendarBoxes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cblCalendarBoxes.CheckOnClick = true;
            cblCalendarBoxes.Location = new System.Drawing.Point(24, 69);
            cblCalendarBoxes.Name = "cblCalendarBoxes";
            cblCalendarBoxes.Size = new System.Drawing.Size(381, 234);
            cblCalendarBoxes.StyleController = LayoutControl;
            cblCalendarBoxes.TabIndex = 1;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = cblCalendarBoxes;
            layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            layoutControlItem5.Name = "cblCalendarBoxesitem";
            layoutControlItem5.Size = new System.Drawing.Size(385, 238);
            layoutControlItem5.Text = "cblCalendarBoxesitem";
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // CalendarsPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(LayoutControl);
            Name = "CalendarsPage";
            Size = new System.Drawing.Size(429, 375);
            UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(lukDefaultFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControl).EndInit();
            LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(chkAutomaticallyLoadAdditionalInformationFromSuperiorItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkCategorizeSavedCalendars.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbCategoryBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)cblCalendarBoxes).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ResumeLayout(false);
        }


        #endregion

        private jalsaRen.Core.Settings.Pages.CalendarsPage.Controls.CalendarsCheckedListBoxControl cblCalendarBoxes;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkAutomaticallyLoadAdditionalInformationFromSuperiorItem;
        private jalsaRen.Core.GUI.Lang.PrintableLangCheckBox chkCategorizeSavedCalendars;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cbCategoryBox;
        private DevExpress.XtraEditors.LookUpEdit lukDefaultFolder;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem4;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
    }
}
